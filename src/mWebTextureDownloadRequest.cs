/// <summary>
/// One web texture to fetch. The url is the game data's download url followed by the texture's
/// file name.
/// </summary>
public class mWebTextureDownloadRequest
{
	private string textureName;
	private string url;
	private cWebTexturesDownloadQueue.CallBackSuccessDelegate callBackSuccess;
	private cWebTexturesDownloadQueue.CallBackErrorDelegate callBackError;

	public mWebTextureDownloadRequest(string textureName, cWebTexturesDownloadQueue.CallBackSuccessDelegate callBackSuccess, cWebTexturesDownloadQueue.CallBackErrorDelegate callBackError)
	{
		this.textureName = textureName;
		this.callBackSuccess = callBackSuccess;
		this.callBackError = callBackError;
		url = Singleton<cData>.Instance.GameData.DownloadURL + "/" + textureName;
	}

	public string TextureName
	{
		get { return textureName; }
	}

	public string Url
	{
		get { return url; }
	}

	public cWebTexturesDownloadQueue.CallBackSuccessDelegate CallBackSuccess
	{
		get { return callBackSuccess; }
	}

	public cWebTexturesDownloadQueue.CallBackErrorDelegate CallBackError
	{
		get { return callBackError; }
	}
}
