using System.Collections.Generic;

/// <summary>
/// Asset bundles the game data names but the build does not hold: updateImagesDict maps each bundle
/// name to its prefab name; once fetched, the bundles are kept in downloadedBundlesDict by bundle
/// name.
/// </summary>
public class cUpdates : Singleton<cUpdates>
{
	public Dictionary<string, string> updateImagesDict = new Dictionary<string, string> ();
	public Dictionary<string, mAssetBundleObj> downloadedBundlesDict = new Dictionary<string, mAssetBundleObj> ();

	protected cUpdates ()
	{
	}

	/// <summary>
	/// Queues every bundle not fetched yet; the download queue moves the loading on after the last
	/// one. Returns false when there is nothing to fetch.
	/// </summary>
	public bool DownloadUpdates ()
	{
		bool isQueued = false;
		foreach (KeyValuePair<string, string> entry in updateImagesDict) {
			if (!downloadedBundlesDict.ContainsKey (entry.Key)) {
				Singleton<cServerDownloadQueue>.Instance.DownloadImage (entry.Value, entry.Key, BundleDownloaded, DownloadFailed);
				isQueued = true;
			}
		}
		return isQueued;
	}

	public void BundleDownloaded (mAssetBundleObj assetBundleObj)
	{
		downloadedBundlesDict [assetBundleObj.AssetName] = assetBundleObj;
	}

	public void DownloadFailed ()
	{
	}
}
