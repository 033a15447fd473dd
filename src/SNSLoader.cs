using UnityEngine;

/// <summary>
/// The busy indicator shown while a request is in the air: a blocker over the screen with a
/// spinner and, when asked for, a loading text. Its layout is Resources/SNSLoader.
/// </summary>
public class SNSLoader : Singleton<SNSLoader>
{
	private const string LOADER_PREFAB = "SNSLoader";

	public bool isShowing;

	private GameObject loader;
	private UILabel loadingLabel;

	protected SNSLoader()
	{
	}

	public void Create()
	{
		if (loader != null)
			return;

		GameObject prefab = Resources.Load(LOADER_PREFAB) as GameObject;
		loader = (prefab != null) ? Object.Instantiate(prefab) as GameObject : new GameObject(LOADER_PREFAB);
		loader.name = LOADER_PREFAB;
		loader.transform.parent = Singleton<rDialogs>.Instance.transform;
		loader.transform.localPosition = Vector3.zero;
		loader.transform.localScale = Vector3.one;

		Transform label = loader.transform.Find("loadingLabel");
		if (label != null)
		{
			loadingLabel = label.GetComponent<UILabel>();
		}
		loader.SetActive(false);
		isShowing = false;
	}

	public void Show(bool showLoadingText)
	{
		Create();
		if (loadingLabel != null)
		{
			Singleton<cLocale>.Instance.SetLabelString("KEY_LOADING", loadingLabel);
			loadingLabel.gameObject.SetActive(showLoadingText);
		}
		loader.SetActive(true);
		isShowing = true;
	}

	public void Hide()
	{
		if (loader != null)
		{
			loader.SetActive(false);
		}
		isShowing = false;
	}
}
