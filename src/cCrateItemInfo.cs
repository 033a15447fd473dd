using UnityEngine;

/// <summary>
/// Info panel for one piece of equipment: its picture, name, description, attack, defence and how
/// many are held. refs is set only while the panel is open.
/// </summary>
public class cCrateItemInfo : Singleton<cCrateItemInfo>
{
	public rCrateItemInfo refs;

	private GameObject infoPanel;

	protected cCrateItemInfo()
	{
	}

	public void Open(mIsoObjectExt item)
	{
		Open(item, Singleton<cHUD>.Instance.hudRefs.camera.transform);
	}

	/// <summary>
	/// Opened from the battle's army info dialog, the panel sits inside that dialog.
	/// </summary>
	public void OpenForArmyInfo(mIsoObjectExt item, GameObject armyPrefab)
	{
		Open(item, armyPrefab.transform);
	}

	private void Open(mIsoObjectExt item, Transform parent)
	{
		if (refs != null)
		{
			Close();
		}

		infoPanel = Instantiate(Resources.Load("CrateItemInfo")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(infoPanel, Close, ViewScreen.Dialog);
		infoPanel.transform.parent = parent;
		infoPanel.transform.localPosition = Vector3.zero;
		infoPanel.transform.localScale = Vector3.one;
		refs = infoPanel.GetComponent<rCrateItemInfo>();

		refs.nameLabel.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualItemName, item.ItemName);
		refs.descriptionLabel.text = Singleton<cLocale>.Instance.GetLocalizedDynamicString(item.MultiLingualShortDesc, item.ShortDesc);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ATTACK", refs.attackTextLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_DEFENSE", refs.defenceTextLabel);
		refs.attackLabel.text = item.Attack.ToString();
		refs.defenceLabel.text = item.Defense.ToString();
		refs.countLabel.text = "x" + item.OwnedCount;
		refs.image.mainTexture = Singleton<cCatalog>.Instance.GetUIImage(item, refs.image);
	}

	public void Close()
	{
		if (refs == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(infoPanel);
		Destroy(infoPanel);
		infoPanel = null;
		refs = null;
	}
}
