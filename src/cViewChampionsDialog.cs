/*
 * Builds the champions dialog from a prefab, pushes it on the view stack with Close as its
 * handler, and fills one card per champion; OpenHeroDetailView and Close then act on that
 * instance. The viewChampionsDialog field marks the dialog as open: a second open while it is set
 * does nothing, and Close clears both fields so the next open builds a fresh copy.
 */
using UnityEngine;

/// <summary>
/// The player's three champions (leader, left hand, right hand) in a dialog opened from the stats
/// screen; tapping a card shows that champion's details.
/// </summary>
public class cViewChampionsDialog : Singleton<cViewChampionsDialog>
{
	private GameObject viewChampionsDialog;
	private rChampionsPanel viewChampionsDialogRef;

	protected cViewChampionsDialog() {}

	public void OpenMyChampionsDialog()
	{
		if (viewChampionsDialog != null)
		{
			return;
		}
		// Close is registered as the stack's close handler, so closing from the stack also
		// destroys this instance.
		viewChampionsDialog = Instantiate(Resources.Load("ViewChampionsDialog")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(viewChampionsDialog, Close, ViewScreen.Dialog);
		viewChampionsDialog.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		viewChampionsDialog.transform.localPosition = Vector3.zero;
		viewChampionsDialog.transform.localScale = Vector3.one;
		viewChampionsDialogRef = viewChampionsDialog.GetComponent<rChampionsPanel>();
		Singleton<cLocale>.Instance.SetLabelString("KEY_MY_CHAMPIONS", viewChampionsDialogRef.guidanceLabel);

		mPlayer playerData = Singleton<cData>.Instance.PlayerData;
		// The order sets championType: leader 1, left hand 2, right hand 3. The card list needs at
		// least three entries.
		mHero[] champions = new mHero[] { playerData.Leader, playerData.LeftHand, playerData.RightHand };
		for (int i = 0; i < champions.Length; i++)
		{
			rChampionCard championCard = viewChampionsDialogRef.championCardList[i].GetComponent<rChampionCard>();
			championCard.championType = i + 1;
			Singleton<cChampionsPanelView>.Instance.PopulateChampionCard(champions[i], championCard);
		}
	}

	/// <summary>
	/// An empty slot has nothing to show.
	/// </summary>
	public void OpenHeroDetailView(rChampionCard championCard)
	{
		if (championCard.champion == null)
		{
			return;
		}
		// championType is 1-based, so the left hand (type 2) uses CHAMPIONS_SCALE_VALUE[1].
		Singleton<cHeroDetailView>.Instance.Open(championCard.champion, championCard.transform.localPosition, kAltarOfHeroes.CHAMPIONS_SCALE_VALUE[championCard.championType - 1]);
	}

	public void Close()
	{
		if (viewChampionsDialog == null)
		{
			return;
		}
		Singleton<cViewStack>.Instance.PopView(viewChampionsDialog);
		Destroy(viewChampionsDialog);
		// Clearing the field lets the next OpenMyChampionsDialog build the dialog again.
		viewChampionsDialog = null;
		viewChampionsDialogRef = null;
	}
}
