/*
 * Resolves display images for game items, heroes, crops and splash screens. It chooses between
 * textures packaged under Resources "ShippingAssetsPrefabs/", sprites in tk2d sprite collections
 * reached through CCSprite, and textures from downloaded asset bundles. Item data carries
 * dictionaries whose "prefab_name" or "bundle_name" entry names the image, and the item's
 * downloaded flag picks which one is used. Most lookups fall back to the not-found resource when
 * nothing loads. World images for downloaded IsoObjects are cached by bundle name until Clear.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class cCatalog : Singleton<cCatalog>
{

	#region Constants
	private const int		BRACKET_RANGE				= 50;
	private const string 	ATLAS_FOLDER_PATH			= "CollectionData/Building Data/";
	private const string	ATLAS_NAME					= "atlas0";
	private const string	COLLECTION_NAME				= "Building";
	#endregion //Constants

	/// <summary>
	/// Created lazily by GetWorldImage and dropped by Clear; maps bundle name to texture, and a
	/// failed lookup is stored as null too, so it is not retried until Clear.
	/// </summary>
	Dictionary<string, Texture2D> bundlesTextureCache;

	/// <summary>
	/// Resource name that most lookups here load from "ShippingAssetsPrefabs/" as their last
	/// fallback.
	/// </summary>
	String imageNotFound = "imageNotFoundImage";

	/// <summary>
	/// For packaged images, tries the "Main" then the "General" collection and, failing both, the
	/// crop path; for downloaded ones, builds the sprite from the cached bundle texture.
	/// </summary>
	public CCSprite GetWorldImage(IsoObject isoObject)
	{
		CCSprite worldImageCCSprite = null;

		if(!isoObject.isDownloadedImage)
		{
			worldImageCCSprite = GetSpriteFromCollection(isoObject);

			if(worldImageCCSprite == null)
			{
				worldImageCCSprite = GetCropIsoImage(isoObject);
				
			}
		}
		else
		{
			// If the "bundle_name" lookup returns null, ToString throws here.
			string worldImageName = GenericHelper.GetValue< string, object >(isoObject.spriteFileName, "bundle_name").ToString();
			Texture2D worldImageUnityImage = null;

			if(bundlesTextureCache == null)
			{
				bundlesTextureCache = new Dictionary<string, Texture2D>();
			}
			

			if(bundlesTextureCache.ContainsKey(worldImageName))
			{
				worldImageUnityImage = bundlesTextureCache[worldImageName];
			}
			else
			{
				worldImageUnityImage = GetTextureFromAssetBundle(worldImageName);
				bundlesTextureCache.Add(worldImageName, worldImageUnityImage);
			}

			worldImageCCSprite = CCSprite.spriteWithTexture(worldImageUnityImage);
		}

		return worldImageCCSprite;
	}

	/// <summary>
	/// Unlike the IsoObject overload, packaged images load as a texture path rather than from a
	/// collection, and downloaded images are not cached.
	/// </summary>
	public CCSprite GetWorldImage(mIsoObjectExt isoObject)
	{
		CCSprite worldImageCCSprite = null;

		if(!isoObject.IsDownloadedImage)
		{
			worldImageCCSprite = CCSprite.spriteWithTexture("ShippingAssetsPrefabs/" + GenericHelper.GetValue< string, object >(isoObject.DisplayImage, "prefab_name").ToString());

			if(worldImageCCSprite == null)
			{
				worldImageCCSprite = CCSprite.spriteWithTexture("ShippingAssetsPrefabs/" + imageNotFound);
			}
		}
		else
		{
			worldImageCCSprite = CCSprite.spriteWithTexture (GetTextureFromAssetBundle(GenericHelper.GetValue< string, object >(isoObject.DisplayImage, "bundle_name").ToString()));
		}
		return worldImageCCSprite;
	}

	/// <summary>
	/// Assigns the texture and resizes the widget to the texture's pixel size; downloaded textures
	/// get no fallback, so a missing bundle leaves mainTexture null.
	/// </summary>
	public UITexture GetUIImageForIsoItem(mIsoObjectExt isoObject, UITexture uiTex, float boxX, float boxY)
	{
		Texture unityImage = null;
		
		if(!isoObject.IsDownloadedImage)
		{
			unityImage = Resources.Load ("ShippingAssetsPrefabs/" + GenericHelper.GetValue< string, object >(isoObject.DisplayImage, "prefab_name").ToString()) as Texture;
			
			if(unityImage == null)
			{
				unityImage = Resources.Load ("ShippingAssetsPrefabs/" + imageNotFound) as Texture;
			}
		}
		else
		{
			unityImage = GetTextureFromAssetBundle(GenericHelper.GetValue< string, object >(isoObject.DisplayImage, "bundle_name").ToString());
		}
		
		
		// Setting our Image to Unity UI Texture
		uiTex.mainTexture	= unityImage;
		uiTex.MakePixelPerfect();
		
		return uiTex;
	}

	/// <summary>
	/// True for buildings, units, bulldozers, town halls and obstacles; GetUIImage uses this to
	/// choose the collection-sprite path.
	/// </summary>
	public bool isIsoItem(mIsoObjectExt item)
	{
		if(item.ItemType == (int)ItemTypeId.BUILDING || item.ItemType == (int)ItemTypeId.UNIT || 
			item.ItemType == (int) ItemTypeId.BULLDOZER || item.ItemType == (int)ItemTypeId.TOWN_HALL ||
			item.ItemType == (int)ItemTypeId.OBSTACLE) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows one sprite from a collection atlas by pointing the widget's uvRect at that sprite's
	/// region of the atlas texture; returns null when uiTex is null.
	/// </summary>
	public UITexture GetUIImageForIsoItemsWithRotation(mIsoObjectExt isoObject, UITexture uiTex)
	{
		if (uiTex == null)
			return null;
		if(!isoObject.IsDownloadedImage)
		{
			CCSprite unityImage = GetSpriteFromCollection(isoObject);
			if(unityImage == null)
			{
				uiTex.mainTexture		= Resources.Load ("ShippingAssetsPrefabs/" + imageNotFound) as Texture;
				uiTex.uvRect			= new Rect(0,0,1,1);
				uiTex.transform.localRotation = Quaternion.identity;
				uiTex.MakePixelPerfect();
				return uiTex;
			}
			uiTex.mainTexture 	= unityImage.Collection.textures[0];

			Rect uiRect = uiTex.uvRect;
			Mesh mesh = unityImage.mesh;
			tk2dSpriteDefinition def = unityImage.GetCurrentSpriteDef();

			// uvs[0] is taken as the corner the uvRect starts from, in normalized atlas
			// coordinates.
			uiRect.x				= def.uvs[0].x;
			uiRect.y				= def.uvs[0].y;

			// A sprite packed rotated clockwise sits in the atlas with width and height swapped,
			// so the widget is turned 90 degrees and the axes are crossed: a 100x60 mesh on a
			// 1024x1024 atlas gives uv width 60/1024 and height 100/1024.
			if(def.flipped == tk2dSpriteDefinition.FlipMode.TPackerCW)
			{
				uiTex.transform.localRotation = Quaternion.Euler(new Vector3(0,0,90));
				uiRect.width 		= mesh.bounds.size.y / uiTex.mainTexture.width;
				uiRect.height 		= mesh.bounds.size.x / uiTex.mainTexture.height;
			}
			else
			{
				uiTex.transform.localRotation = Quaternion.identity;
				uiRect.width 		= mesh.bounds.size.x / uiTex.mainTexture.width;
				uiRect.height 		= mesh.bounds.size.y / uiTex.mainTexture.height;
			}


			uiTex.uvRect 			= uiRect;
			// MakePixelPerfect runs first and the explicit size after it, so the widget ends at
			// the mesh's size (swapped for rotated sprites) rather than the whole atlas size.
			uiTex.MakePixelPerfect();
			if(def.flipped == tk2dSpriteDefinition.FlipMode.TPackerCW)
			{
				uiTex.width 			= (int)mesh.bounds.size.y;
				uiTex.height 			= (int)mesh.bounds.size.x;
			}
			else 
			{
				uiTex.width 			= (int)mesh.bounds.size.x;
				uiTex.height 			= (int)mesh.bounds.size.y;
			}

			// The CCSprite exists only to read its definition and mesh, so its GameObject is
			// destroyed once those values are copied.
			GameObject.Destroy(unityImage.gameObject);
		}
		else
		{
			uiTex.mainTexture		= GetTextureFromAssetBundle(GenericHelper.GetValue< string, object >(isoObject.DisplayImage, "bundle_name").ToString());
			uiTex.uvRect			= new Rect(0,0,1,1);
			uiTex.transform.localRotation = Quaternion.identity;
			uiTex.MakePixelPerfect();
		}
		return uiTex;
	}

	/// <summary>
	/// Returns the atlas texture of the item's sprite, the bundle texture, or the not-found
	/// resource when no collection has the sprite; the uv and size set here stay on the temporary
	/// widget and are not returned.
	/// </summary>
	public Texture GetUIImageForIsoItem(mIsoObjectExt isoObject)
	{
		UITexture uiImage = new UITexture();
		GameObject boj = new GameObject();
		if (uiImage == null) {
			boj.SetActive(false);
			boj.AddComponent<UITexture>();
			uiImage = boj.GetComponent<UITexture>();
		}
			
		if(!isoObject.IsDownloadedImage)
		{
			CCSprite unityImage = GetSpriteFromCollection(isoObject);
			if(unityImage == null)
				return Resources.Load ("ShippingAssetsPrefabs/" + imageNotFound) as Texture;
			uiImage.mainTexture 	= unityImage.Collection.textures[0];	

			Rect uiRect = uiImage.uvRect;	
			Mesh mesh = unityImage.mesh;	
			tk2dSpriteDefinition def = unityImage.GetCurrentSpriteDef();	

			uiRect.x				= def.uvs[0].x;	
			uiRect.y				= def.uvs[0].y;	

			uiImage.transform.localRotation = Quaternion.identity;
			uiRect.width 		= mesh.bounds.size.x / uiImage.mainTexture.width;
			uiRect.height 		= mesh.bounds.size.y / uiImage.mainTexture.height;

			uiImage.uvRect 			= uiRect;
			uiImage.MakePixelPerfect();
			uiImage.width 			= (int)mesh.bounds.size.x;
			uiImage.height 			= (int)mesh.bounds.size.y;
			GameObject.Destroy(unityImage.gameObject);
		}
		else
		{
			uiImage.mainTexture		= GetTextureFromAssetBundle(GenericHelper.GetValue< string, object >(isoObject.DisplayImage, "bundle_name").ToString());
			uiImage.MakePixelPerfect();
		}
		return uiImage.mainTexture;
	}

	/// <summary>
	/// For downloaded images the bundle texture is tried first. Otherwise, or if it is missing, the
	/// sprite comes from a collection named "Crop" plus the crop item's name, and then from
	/// "General", whose result is returned as is, null included.
	/// </summary>
	public CCSprite GetCropIsoImage(IsoObject isoObject)
	{
		CCSprite cropUnityImage = null;
		
		if(isoObject.isDownloadedImage)
		{
			Texture2D cropUnityBundleImage = GetTextureFromAssetBundle(GenericHelper.GetValue< string, object >(isoObject.spriteFileName, "bundle_name").ToString());
			
			if(cropUnityBundleImage != null)
			{
				cropUnityImage = CCSprite.spriteWithTexture(cropUnityBundleImage);
			}
			else
			{
				cropUnityImage = null;
			}
		}
		
		if(cropUnityImage == null)
		{
			// userData must hold an mIsoObjectExt; otherwise the cast yields null and reading
			// CropItemID throws.
			string cropItemId = (isoObject.userData as mIsoObjectExt).CropItemID.ToString();
			string cropItemSetName = GenericHelper.GetValue< string, object >(isoObject.spriteFileName, "prefab_name").ToString();
			
			// Crop id "5010" skips the per-crop collection and goes straight to "General".
			if(!cropItemId.Equals("5010")) // Apple Tree Case
			{
				mIsoObjectExt cropObj = Singleton<cData>.Instance.GameData.CropItems[cropItemId] as mIsoObjectExt;
				
				cropUnityImage = CCSprite.spriteWithCollectionData("Crop" + cropObj.ItemName, cropItemSetName, false);
				if(cropUnityImage == null)
				{
					return CCSprite.spriteWithCollectionData("General", cropItemSetName, false);
				}
			}
			else
			{
				return CCSprite.spriteWithCollectionData("General", cropItemSetName, false);
			}
			
			
			if(cropUnityImage == null)
			{
				cropUnityImage = CCSprite.spriteWithTexture("ShippingAssetsPrefabs/" + imageNotFound);
			}
		}
		
		return cropUnityImage;
	}

	/// <summary>
	/// Fallback order: bundle texture when downloaded, then the "prefab_name" resource, then the
	/// not-found resource, so a missing bundle still shows the packaged image.
	/// </summary>
	public Texture GetHeroImage(Dictionary<string, object> heroImage, bool isDownloadedImage)
	{
		Texture heroUnityImage = null;
		
		if(isDownloadedImage)
		{
			heroUnityImage = GetTextureFromAssetBundle(GenericHelper.GetValue< string, object >(heroImage, "bundle_name").ToString());
		}
		
		if(heroUnityImage == null)
		{
			heroUnityImage = Resources.Load ("ShippingAssetsPrefabs/" + GenericHelper.GetValue< string, object >(heroImage, "prefab_name")) as Texture;
		}
		
		if(heroUnityImage == null)
		{
			heroUnityImage = Resources.Load ("ShippingAssetsPrefabs/" + imageNotFound) as Texture;
		}
		return heroUnityImage;
	}

	/// <summary>
	/// Iso items get the atlas-region treatment; other items reset uv, rotation and size so that a
	/// whole texture is shown.
	/// </summary>
	public Texture GetUIImage(mIsoObjectExt isoObject, UITexture uiTex)
	{
		if (isIsoItem(isoObject)) {
			uiTex = GetUIImageForIsoItemsWithRotation (isoObject, uiTex);
		} else {
			uiTex.uvRect = new Rect (0, 0, 1, 1);
			uiTex.transform.localRotation = Quaternion.identity;
			uiTex.mainTexture = GetNonIsoImage (isoObject);
			uiTex.MakePixelPerfect ();
		}
		return uiTex.mainTexture;
	}

	public Texture GetNonIsoImage(mIsoObjectExt isoObject)
	{
		Texture result = null;
		
		string resourcePath;
		
		if(!isoObject.IsDownloadedImage)
		{
			resourcePath = GenericHelper.GetValue< string, object >(isoObject.DisplayImage, "prefab_name").ToString ();

			if (isoObject.ItemType == (int)ItemTypeId.BIG_STORAGE_CASTLE) {
				// For big storage castles the last character of the image name is replaced by "3",
				// so "castle_1" becomes "castle_3"; an empty name makes Substring throw.
				resourcePath = resourcePath.Substring(0, resourcePath.Length - 1) + "3";
			}

			result = Resources.Load ("ShippingAssetsPrefabs/" + (resourcePath)) as Texture;

			if(result == null)
			{
				result = Resources.Load ("ShippingAssetsPrefabs/" + imageNotFound) as Texture;
			}
		}
		else
		{
			resourcePath = GenericHelper.GetValue< string, object >(isoObject.DisplayImage, "bundle_name").ToString ();
			if (isoObject.ItemType == (int)ItemTypeId.BIG_STORAGE_CASTLE) {
				resourcePath = resourcePath.Substring(0, resourcePath.Length - 1) + "3";
			}

			result = GetTextureFromAssetBundle(resourcePath);
		}
		
		return result;
	}

	/// <summary>
	/// Same fallback order as GetHeroImage, keyed on the full-grown crop image.
	/// </summary>
	public Texture GetCropUIImage(mIsoObjectExt isoObject)
	{
		Texture cropImage = null;
		
		if(isoObject.IsDownloadedImage)
		{
			cropImage = GetTextureFromAssetBundle(GenericHelper.GetValue< string, object >(isoObject.CropFullGrownImage, "bundle_name").ToString());
		}
		
		if(cropImage == null)
		{
			cropImage = Resources.Load ("ShippingAssetsPrefabs/" + GenericHelper.GetValue< string, object >(isoObject.CropFullGrownImage, "prefab_name").ToString ()) as Texture;
		}
		
		if(cropImage == null)
		{
			cropImage = Resources.Load ("ShippingAssetsPrefabs/" + imageNotFound) as Texture;
		}
		return cropImage;
	}

	/// <summary>
	/// Loads the packaged image named by the active promo splash; there is no fallback, so the
	/// result can be null.
	/// </summary>
	public Texture GetSplashImage()
	{
		return Resources.Load ("ShippingAssetsPrefabs/" + GenericHelper.GetValue< string, object >(Singleton<cData>.Instance.GameData.ActivePromoSplash, "prefab_name")) as Texture;
	}

	public Texture GetFixedSplash()
	{
		return Resources.Load ("Splash/GameFixedSplash") as Texture;
	}

	public void Test (GameObject go)
	{
	}
	
	/// <summary>
	/// Only the packaged path is tried here, never a bundle.
	/// </summary>
	public CCSprite GetWorldImage(Dictionary< string, object > item)
	{
		CCSprite worldImageCCSprite = null;

			worldImageCCSprite = CCSprite.spriteWithTexture("ShippingAssetsPrefabs/" + GenericHelper.GetValue< string, object >(item, "prefab_name"));
			
			if(worldImageCCSprite == null)
			{
				worldImageCCSprite = CCSprite.spriteWithTexture("ShippingAssetsPrefabs/" + imageNotFound);
			}
		
		return worldImageCCSprite;
	}

	/// <summary>
	/// Reverse priority to the other lookups: packaged resource first, the bundle only if that
	/// fails, then the not-found resource.
	/// </summary>
	public Texture GetImage(Dictionary< string, object > image)
	{
		Texture _image = Resources.Load ("ShippingAssetsPrefabs/" + GenericHelper.GetValue< string, object >(image, "prefab_name")) as Texture;
		
		if(_image == null)
		{
			_image = GetTextureFromAssetBundle(GenericHelper.GetValue< string, object >(image, "bundle_name").ToString());
		}
		
		if(_image == null)
		{
			_image = Resources.Load ("ShippingAssetsPrefabs/" + imageNotFound) as Texture;
		}
		return _image;
	}

	/// <summary>
	/// Looks the name up among the bundles cUpdates has downloaded and returns null when that
	/// lookup yields null; otherwise loads the entry's AssetId, which also gives null when the
	/// asset is not a Texture2D.
	/// </summary>
	public Texture2D GetTextureFromAssetBundle(string assetName)
	{
		mAssetBundleObj bundleObject = GenericHelper.GetValue< string, mAssetBundleObj >(Singleton<cUpdates>.Instance.downloadedBundlesDict, assetName);
		if(bundleObject == null)
		{
			return null;
		}
		Texture2D image = bundleObject.Bundle.LoadAsset(bundleObject.AssetId) as Texture2D;
		
		
		return image;
	}

	/// <summary>
	/// Checks packaged resources only, not downloaded bundles.
	/// </summary>
	public bool IsImageAvailable(string imageName)
	{
		Texture _image = Resources.Load ("ShippingAssetsPrefabs/" + imageName) as Texture;
		
		return (_image != null);
	}

	/// <summary>
	/// Drops the world-image cache, which the next downloaded-image request recreates, and clears
	/// CCSprite's own state.
	/// </summary>
	public void Clear()
	{
		if(bundlesTextureCache != null)
		{
			bundlesTextureCache.Clear();
			bundlesTextureCache = null;
		}
		CCSprite.Clear();
	}

	private bool IsItemFromGeneralCollection(int itemType)
	{
		return (itemType == 19 || itemType == 3 || itemType == 1) ? true : false;
	}

	/// <summary>
	/// Tries the "Main" collection first and "General" only when Main has no sprite of that name;
	/// returns null if neither has one.
	/// </summary>
	private CCSprite GetSpriteFromCollection(IsoObject isoObject)
	{
		string spriteName = GenericHelper.GetValue<string, object>(isoObject.spriteFileName, "prefab_name").ToString();
		string collectionName = "Main";
		
		CCSprite sprite = CCSprite.spriteWithCollectionData(collectionName, spriteName, false);

		if (sprite == null) {
			collectionName = "General";
			sprite = CCSprite.spriteWithCollectionData (collectionName, spriteName, false);
		}
		
		return sprite;
	}

	/// <summary>
	/// Same search as the IsoObject overload, keyed on DisplayImage.
	/// </summary>
	private CCSprite GetSpriteFromCollection(mIsoObjectExt isoObject)
	{
		string spriteName = GenericHelper.GetValue<string, object>(isoObject.DisplayImage, "prefab_name").ToString();
		string collectionName = "Main";
		
		CCSprite sprite = CCSprite.spriteWithCollectionData(collectionName, spriteName, false);
		if (sprite == null) {
			collectionName = "General";
			sprite = CCSprite.spriteWithCollectionData (collectionName, spriteName, false);
		}

		return sprite;
	}
}
