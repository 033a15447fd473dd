using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class cCropServer : Singleton<cCropServer> {

	/// <summary>
	/// Do Purchase Crops Request
	/// </summary>
	/// <param name="isoObject">Iso object.</param>
    public void DoPurchaseCropPlant(mIsoObjectExt isoObject, mIsoObjectExt formplot, int purchaseFromVault)
	{
		mTransaction tran = new mTransaction();
		// A transaction for quantity 1 is created so the response can be matched back to this
		// crop.
		tran = tran.Init(isoObject, 1);
        // The unique id goes in both the path and the body.
        string uri = "dbpc103/f/" + Singleton<cData>.Instance.GameData.UniqueId;
        Dictionary<string, string> postValueDict = new Dictionary<string, string>();
        postValueDict.Add("item_id", isoObject.ItemID.ToString());
        postValueDict.Add("plot_instance_ids", formplot.InstanceId);
        // The server returns this id, and the success callback uses it to find the transaction.
        postValueDict.Add("tran_id", tran.TransactionID.ToString());
        postValueDict.Add("uid", Singleton<cData>.Instance.GameData.UniqueId);
        postValueDict.Add("vault_purchase_flag", purchaseFromVault.ToString());

		Singleton<cServer>.Instance.SendPostRequest(uri, postValueDict, CropPlantSuccessCallback, CropPlantFailureCallback, kServer.REQUEST_TYPE.None, false);
	}

    public void DoPurchaseCropPlantInBulk(mIsoObjectExt isoObject, string formPlotInstances, ArrayList formPlotLst, int purchaseFromVault)
    {
    }

    /// <summary>
    /// Crop Plant Success Callback
    /// </summary>
    /// <param name="responseDict">Response dict.</param>
    public void CropPlantSuccessCallback(Dictionary<string, object> responseDict)
    {
        mTransaction tran = new mTransaction();
        // The transaction id comes back under "i55". The crop planted is the one stored in that
        // transaction.
        int key = GenericHelper.GetInt("i55", responseDict);
        tran = (mTransaction)GenericHelper.GetValue(Singleton<cData>.Instance.GameData.TransactionDict, key);
        Singleton<cCropDialog>.Instance.PlantCrops(tran.IsoObject); // Planting the corps
    }

    /// <summary>
    /// Crop Plant Failure Callback
    /// </summary>
    public void CropPlantFailureCallback()
    {

    }

    /// <summary>
    /// Crop Plant In Bulk Success Callback
    /// </summary>
    /// <param name="responseDict"></param>
    public void CropPlantInBulkSuccessCallback(Dictionary<string, object> responseDict)
    {

    }

    /// <summary>
    /// Crop Plant In Bulk Failure Callback
    /// </summary>
    public void CropPlantInBulkFailureCallback()
    {

    }
}
