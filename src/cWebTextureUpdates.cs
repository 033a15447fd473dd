using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Textures named by the live data (events, item packs). A texture is taken from the documents
/// folder when an earlier session saved it there; otherwise it waits in pendingTextureList for
/// the loading's download phase.
/// </summary>
public class cWebTextureUpdates : Singleton<cWebTextureUpdates>
{
	private Dictionary<string, Texture> webTexturesDict = new Dictionary<string, Texture> ();
	public List<string> pendingTextureList = new List<string> ();

	protected cWebTextureUpdates ()
	{
	}

	public void SearchTextureAndLoadFromCache (string textureName)
	{
		if (string.IsNullOrEmpty (textureName) || webTexturesDict.ContainsKey (textureName) || pendingTextureList.Contains (textureName)) {
			return;
		}
		string texturePath = GenericHelper.DirectoryPath (Singleton<cData>.Instance.GameData.DocumentsDirectory, textureName);
		if (File.Exists (texturePath)) {
			Texture2D texture = new Texture2D (2, 2);
			texture.LoadImage (File.ReadAllBytes (texturePath));
			texture.name = textureName;
			webTexturesDict [textureName] = texture;
		} else {
			pendingTextureList.Add (textureName);
		}
	}

	/// <summary>
	/// Gives null for a texture that is neither cached nor downloaded.
	/// </summary>
	public Texture GetWebTexture (string textureName)
	{
		if (string.IsNullOrEmpty (textureName)) {
			return null;
		}
		Texture texture;
		webTexturesDict.TryGetValue (textureName, out texture);
		return texture;
	}

	/// <summary>
	/// Queues every pending texture; the download queue moves the loading on after the last one.
	/// Returns false when there is nothing to fetch.
	/// </summary>
	public bool DownloadWebTextures ()
	{
		if (pendingTextureList.Count == 0) {
			return false;
		}
		List<string> textures = new List<string> (pendingTextureList);
		pendingTextureList.Clear ();
		foreach (string textureName in textures) {
			Singleton<cWebTexturesDownloadQueue>.Instance.DownloadTexture (textureName, TextureDownloaded, DownloadFailed);
		}
		return true;
	}

	public void TextureDownloaded (string textureName, Texture2D texture)
	{
		texture.name = textureName;
		webTexturesDict [textureName] = texture;
	}

	public void DownloadFailed ()
	{
	}
}
