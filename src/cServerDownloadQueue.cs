/*
 * Downloads asset bundles one at a time through Unity's cache, keyed by URL and the version field.
 * Each queued mDownloadImageRequest is either a splash request, answered with a single texture, or
 * a normal one, answered with an mAssetBundleObj. The head is dequeued as soon as its download
 * finishes. After a success the next download starts, and when the queue is empty after a normal
 * download the DownloadWebTextures loading phase is triggered. Close unloads the kept splash
 * bundle.
 */
using System;
using System.Collections;

using UnityEngine;

public class cServerDownloadQueue : Singleton<cServerDownloadQueue>
{
	
	/// <summary>
	/// Holds one download's names, URL and callbacks; IsSplash decides which success delegate
	/// DownloadAndCache calls.
	/// </summary>
	public class mDownloadImageRequest
	{
		private string _assetID;
		private string _assetName;
		private string _url;
		private CallBackErrorDelegate _callBackError;
		private CallBackSuccessDelegate _callBackSuccess;
		private SplashCallBackSuccessDelegate _splashCallBackSuccess;
		private bool isSplash;
		
		public string AssetID
		{
			get
			{
				return _assetID;
			}
			
			set
			{
				_assetID = value;
			}
		}
		
		public string AssetName
		{
			get
			{
				return _assetName;
			}
			
			set
			{
				_assetName = value;
			}
		}
		
		public string Url
		{
			get
			{
				return _url;
			}
			
			set
			{
				_url = value;
			}
		}
		
		public CallBackErrorDelegate CallBackError
		{
			get
			{
				return _callBackError;
			}
			
			set
			{
				_callBackError = value;
			}
		}
		
		public CallBackSuccessDelegate CallBackSuccess
		{
			get
			{
				return _callBackSuccess;
			}
			
			set
			{
				_callBackSuccess = value;
			}
		}
		
		public SplashCallBackSuccessDelegate SplashCallBackSuccess
		{
			get
			{
				return _splashCallBackSuccess;
			}
			
			set
			{
				_splashCallBackSuccess = value;
			}
		}
		
		public bool IsSplash
		{
			get
			{
				return isSplash;
			}
			
			set
			{
				isSplash =  value;
			}
		}
	}

	private mDownloadImageRequest serverRequestObj;
	private Queue downloadImageRequestQueue = new Queue();
	/// <summary>
	/// Kept so Close can unload it together with the assets loaded from it.
	/// </summary>
	public AssetBundle splashAssetBundle;

	/// <summary>
	/// Passed as the cache version to LoadFromCacheOrDownload for every download.
	/// </summary>
	public int version = -1;
	
	public void DownloadImage(string prefabName, string bunbleName, CallBackSuccessDelegate callBackSuccess, CallBackErrorDelegate callBackError)
	{
		mDownloadImageRequest request = new mDownloadImageRequest();
		request.AssetID = prefabName;
		request.AssetName = bunbleName;
		request.IsSplash = false;
		request.CallBackError = callBackError;
		request.CallBackSuccess = callBackSuccess;
		// The URL is DownloadURL, a slash, the bundle name and ".Android"; for the bundle "towers"
		// it ends in "/towers.Android".
		request.Url = Singleton<cData>.Instance.GameData.DownloadURL + "/" + bunbleName + ".Android";
		downloadImageRequestQueue.Enqueue(request);
		
		// Count == 1 after Enqueue means the queue was idle, so the download starts now; otherwise
		// it runs after the earlier ones finish.
		if(downloadImageRequestQueue.Count == 1)
		{
			ExecuteRequest();
		}
	}
	
	public void DownloadImage(string prefabName, string bunbleName, SplashCallBackSuccessDelegate callBackSuccess, CallBackErrorDelegate callBackError)
	{
		mDownloadImageRequest request = new mDownloadImageRequest();
		request.AssetID = prefabName;
		request.AssetName = bunbleName;
		request.IsSplash = true;
		request.CallBackError = callBackError;
		request.SplashCallBackSuccess = callBackSuccess;
		request.Url = Singleton<cData>.Instance.GameData.DownloadURL + "/" + bunbleName + ".Android";
		downloadImageRequestQueue.Enqueue(request);
		
		if(downloadImageRequestQueue.Count == 1)
		{
			ExecuteRequest();
		}
	}
	
	/// <summary>
	/// Sets only the name and URL, with no callbacks and IsSplash left false.
	/// </summary>
	public void TestDownload(string packageName)
	{
		mDownloadImageRequest request = new mDownloadImageRequest();
		request.AssetName = packageName;
		request.Url = "http://192.168.0.127:8080/" + packageName + ".Android";
		downloadImageRequestQueue.Enqueue(request);
		
		if(downloadImageRequestQueue.Count == 1)
		{
			ExecuteRequest();
		}
	}
	
	private void ExecuteRequest()
	{
		if(Singleton<cServerHelper>.Instance.CheckInternet())
		{
			serverRequestObj = downloadImageRequestQueue.Peek() as mDownloadImageRequest;
			StartCoroutine(DownloadAndCache());
		} else {
			// Retry calls InternetCallBackFailure, which runs ExecuteRequest again, so the dialog
			// reappears until internet is back.
			Singleton<cErrorDialog>.Instance.ShowInternetError(cErrorDialog.Action.Retry, InternetCallBackFailure);
		}
	}
	
	public void InternetCallBackFailure()
	{
		ExecuteRequest();
	}	
	
	IEnumerator DownloadAndCache ()
	{
		// LoadFromCacheOrDownload needs the cache to be ready, so this waits one frame at a time.
		while(!Caching.ready)
		{
			yield return null;
		}
		
		using(WWW www = WWW.LoadFromCacheOrDownload(serverRequestObj.Url, version))
		{
			yield return www;
			
			// The head is removed before the result is checked, so a failed download is not
			// retried from this queue.
			if(downloadImageRequestQueue.Count >= 1)
			{
				downloadImageRequestQueue.Dequeue();
			}
			
			if (www.error != null)
			{
				// On error the chain stops here: DownloadImageError marks the connection failed,
				// and no next download is started.
				Singleton<cErrorHandler>.Instance.DownloadImageError(www.error);
			} else {
				// Load and retrieve the AssetBundle
				AssetBundle bundle = www.assetBundle;
				www.Dispose();
				
				if(serverRequestObj.IsSplash)
				{
					splashAssetBundle = bundle;
					
					UnityEngine.Object[] objList = splashAssetBundle.LoadAllAssets ();
					
					// The splash callback is called only when the bundle holds exactly one asset
					// and that asset is a Texture2D; otherwise nothing is reported.
					if(objList.Length == 1 && objList[0].GetType() == typeof(Texture2D))
					{
						serverRequestObj.SplashCallBackSuccess(objList[0] as Texture2D);
					}
				} else {
					mAssetBundleObj assetBundleObj = new mAssetBundleObj();
					assetBundleObj.AssetId = serverRequestObj.AssetID;
					assetBundleObj.AssetName = serverRequestObj.AssetName;
					assetBundleObj.Bundle = bundle;
					
					serverRequestObj.CallBackSuccess(assetBundleObj);
				}
				
				if(downloadImageRequestQueue.Count >= 1)
				{
					ExecuteRequest();
				} else {
					// With no braces, this if covers only the ExecuteLoadingPhase call below, so a
					// splash download that empties the queue never triggers the loading phase.
					if(!serverRequestObj.IsSplash)
					//Download from server is done
					//Assign each texture dict for each Root (Tower, Threat etc.)
					Singleton<cLoading>.Instance.ExecuteLoadingPhase(kLoading.LOADING_PHASE.DownloadWebTextures);
				}
			}
		}
	}
	
	public void Close()
	{
		serverRequestObj = null;
		if(splashAssetBundle != null)
		{
			// Unload(true) also destroys the objects loaded from the bundle, such as the splash
			// texture.
			splashAssetBundle.Unload(true);
		}
	}

	public delegate void CallBackSuccessDelegate(mAssetBundleObj assetBundleObj);
	public delegate void SplashCallBackSuccessDelegate(Texture splash);
	public delegate void CallBackErrorDelegate();
}
