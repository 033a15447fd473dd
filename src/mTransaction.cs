using UnityEngine;

/// <summary>
/// One purchase or sale sent to the server. Init numbers it with the next GameData.TransactionId and
/// keeps it in GameData.TransactionDict, where the reply's "i55" finds it again.
/// </summary>
public class mTransaction
{
	private int transactionID;
	private mIsoObjectExt isoObject;
	private Vector2 location;
	private int flipInfo;
	private int countNumber;
	private string stackInfo;
	private int regionID;

	public mTransaction Init(mIsoObjectExt item, int count)
	{
		Singleton<cData>.Instance.GameData.TransactionId++;
		transactionID = Singleton<cData>.Instance.GameData.TransactionId;
		isoObject = item;
		countNumber = count;
		regionID = item.RegionID;

		// Placed objects carry their map tile and flip; stackable items have no place on the map.
		IsoObject placed = item.IsoUserData as IsoObject;
		if (placed != null)
		{
			location = new Vector2(placed.locationOnMap.x, placed.locationOnMap.y);
			flipInfo = placed.flipped ? 1 : 0;
		}
		else
		{
			location = Vector2.zero;
			flipInfo = 0;
		}

		stackInfo = GenericHelper.IsStackableobject(item) ? "5002" : "5003";

		Singleton<cData>.Instance.GameData.TransactionDict[transactionID] = this;
		return this;
	}

	public int TransactionID
	{
		get { return transactionID; }
	}

	public mIsoObjectExt IsoObject
	{
		get { return isoObject; }
		set { isoObject = value; }
	}

	public Vector2 Location
	{
		get { return location; }
	}

	public int FlipInfo
	{
		get { return flipInfo; }
	}

	public int CountNumber
	{
		get { return countNumber; }
	}

	public string StackInfo
	{
		get { return stackInfo; }
	}

	public int RegionID
	{
		get { return regionID; }
	}
}
