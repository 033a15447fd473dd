using UnityEngine;

/// <summary>
/// A downloaded asset bundle with the asset it was fetched for.
/// </summary>
public class mAssetBundleObj
{
	private string assetId;
	private string assetName;
	private AssetBundle bundle;

	public string AssetId
	{
		get { return assetId; }
		set { assetId = value; }
	}

	public string AssetName
	{
		get { return assetName; }
		set { assetName = value; }
	}

	public AssetBundle Bundle
	{
		get { return bundle; }
		set { bundle = value; }
	}
}
