/*
 * Downloads web textures one at a time through a FIFO queue and saves each to the documents
 * directory. The head request stays queued while its coroutine runs and is removed only when the
 * download finishes. DownloadTexture therefore starts work only when the queue was empty, and
 * later requests run after the current one succeeds. When a success leaves the queue empty, the
 * loading sequence moves on to the localization file phase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class cWebTexturesDownloadQueue : Singleton<cWebTexturesDownloadQueue>
{
	private Queue textureRequestQueue = new Queue();
	
	public delegate void CallBackErrorDelegate();
	public delegate void CallBackSuccessDelegate(string textureName, Texture2D texture);
	
	public void DownloadTexture(string textureName, CallBackSuccessDelegate callBackSuccess, CallBackErrorDelegate callBackError)
	{
		mWebTextureDownloadRequest textureDownloadRequest = new mWebTextureDownloadRequest(textureName, callBackSuccess, callBackError);
		textureRequestQueue.Enqueue(textureDownloadRequest);
		
		// A count of 1 means nothing was in progress; otherwise the running download chain will
		// reach this request.
		if(textureRequestQueue.Count == 1)
		{
			ExecuteRequest();
		}
	}
	
	private void ExecuteRequest() 
	{
		if(Singleton<cServerHelper>.Instance.CheckInternet())
		{
			mWebTextureDownloadRequest textureDowloadRequest = textureRequestQueue.Peek() as mWebTextureDownloadRequest;
			base.StartCoroutine(DownloadTextureAndCache(textureDowloadRequest));
		}
		else
		{
			// Without a connection, the dialog's Retry calls back into ExecuteRequest, which
			// checks again with the same head request.
			Singleton<cErrorDialog>.Instance.ShowInternetError(cErrorDialog.Action.Retry, new cErrorDialog.CallBack(InternetCallBackFailure));
		}	
	}
	
	public void InternetCallBackFailure()
	{
		ExecuteRequest();
	}
	
	private IEnumerator DownloadTextureAndCache(mWebTextureDownloadRequest textureDownloadRequest)
	{
		while (!Caching.ready)
			yield return null;
		
		using (WWW www = new WWW(textureDownloadRequest.Url))
		{
			yield return www;
			
			// The finished request leaves the queue before the error check, so a failed download
			// is removed too.
			if (textureRequestQueue.Count >= 1)
				textureRequestQueue.Dequeue();

			if (www.error != null) 
			{
				Singleton<cErrorHandler>.Instance.DownloadImageError(www.error);
			}
			else
			{
				// The caller gets the texture before it is written to disk. URLs ending in .jpg or
				// .jpeg (any case) are saved as JPG and all others as PNG, named by the texture
				// name.
				textureDownloadRequest.CallBackSuccess(textureDownloadRequest.TextureName, www.texture);
				
				string extension = Path.GetExtension(textureDownloadRequest.Url);
				byte[] byteArray;
				if(extension != null && (extension.ToLower().Equals(".jpg") || extension.ToLower().Equals(".jpeg")))
					byteArray = www.texture.EncodeToJPG();
				else
					byteArray = www.texture.EncodeToPNG();
					
				string texturePath = GenericHelper.DirectoryPath(Singleton<cData>.Instance.GameData.DocumentsDirectory, textureDownloadRequest.TextureName);
				File.WriteAllBytes(texturePath, byteArray);
				www.Dispose();
				
				if(textureRequestQueue.Count >= 1)
				{
					ExecuteRequest();
				}
				else
				{
					Singleton<cLoading>.Instance.ExecuteLoadingPhase(kLoading.LOADING_PHASE.DownloadLocalizationFile);
				}
			}
		}
	}
}
