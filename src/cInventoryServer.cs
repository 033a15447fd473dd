using System.Collections.Generic;

/// <summary>
/// Sells owned equipment from the armory to the game server; the reply's owned count and user
/// data go back to cArmory.
/// </summary>
public class cInventoryServer : Singleton<cInventoryServer>
{
	private const string SELL_URL_STRING = "ds/f/";

	protected cInventoryServer()
	{
	}

	public void SellItem(mIsoObjectExt item, int count)
	{
		Singleton<SNSLoader>.Instance.Show(false);

		mTransaction transaction = new mTransaction();
		transaction = transaction.Init(item, count);

		// Same segment order as the market's sale: user id, instance id, transaction id, count,
		// stack info.
		string urlString = SELL_URL_STRING + Singleton<cData>.Instance.GameData.UniqueId + "/" + transaction.IsoObject.InstanceId + "/" + transaction.TransactionID + "/" + transaction.CountNumber + "/" + transaction.StackInfo;
		Singleton<cServer>.Instance.SendGetRequest(urlString, SellComplete, SellFailed);
	}

	public void SellComplete(Dictionary<string, object> responseDict)
	{
		Singleton<SNSLoader>.Instance.Hide();

		int transactionId = GenericHelper.GetInt("i55", responseDict);
		mTransaction transaction = (mTransaction)GenericHelper.GetValue(Singleton<cData>.Instance.GameData.TransactionDict, transactionId);
		if (transaction == null)
		{
			return;
		}

		Singleton<cAudioUtilities>.Instance.PlaySfxCoins();
		Dictionary<string, object> userDataDict = GenericHelper.GetDictionary("i66", responseDict);
		if (userDataDict != null)
		{
			Singleton<cData>.Instance.UpdateUserData(userDataDict);
		}
		Singleton<cArmory>.Instance.SellComplete(transaction.IsoObject, responseDict);
	}

	public void SellFailed()
	{
		Singleton<SNSLoader>.Instance.Hide();
	}
}
