using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The energy info popup of the quest (hub) HUD: what energy is for and the time to the next
/// point, kept up to date by the HUD's tick while it is open.
/// </summary>
public class cQuestHudInfo : Singleton<cQuestHudInfo>
{
	public bool isOpen;
	private rHudInfo hudInfoRefs;

	protected cQuestHudInfo()
	{
	}

	/// <summary>
	/// Shown under the hub HUD's energy figure; a second call keeps the open popup.
	/// </summary>
	public void Open(Transform parent)
	{
		if (!isOpen)
		{
			GameObject dialog = Instantiate(Resources.Load("hudInfoDialog")) as GameObject;
			hudInfoRefs = dialog.GetComponent<rHudInfo>();
		}
		isOpen = true;
		hudInfoRefs.transform.parent = parent;
		hudInfoRefs.transform.localPosition = new Vector3(40f, -15f, 0f);
		hudInfoRefs.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ENERGY_INFO_TITLE", hudInfoRefs.title);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ENERGY_INFO_LONG_DESC", hudInfoRefs.longDesc);
		UpdateEnergyTimer(GenericHelper.getTimerStringValue(Singleton<cData>.Instance.GameData.NextEnergySec));
		hudInfoRefs.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBounce).Play();
	}

	public void UpdateEnergyTimer(string time)
	{
		if (!isOpen || hudInfoRefs == null)
		{
			return;
		}
		Dictionary<string, string> formatDict = new Dictionary<string, string>();
		formatDict.Add("FMT_TIMER", time);
		hudInfoRefs.shorDesc.text = Singleton<cLocale>.Instance.GetStringWithFormat("KEY_ENERGY_INFO_SHORT_DESC", formatDict);
	}

	public void Close()
	{
		isOpen = false;
		if (hudInfoRefs != null)
		{
			Destroy(hudInfoRefs.gameObject);
			hudInfoRefs = null;
		}
	}
}
