using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The hub map prefab (kQuests.HUBS names it by hub id) under the HUD camera: its quest tiles with
/// their locked and completed looks, the character walking to the tapped tile, the progress bar of a
/// quest attempt, the gold and experience drop, the chest drop of a mastered quest and the energy
/// refill effect.
/// </summary>
public class cHubMapPanelView : Singleton<cHubMapPanelView>
{
	private const string PROGRESS_BAR_ANIMATION = "HUB_PROGRESS_BAR_ANIMATION";
	private const string ENERGY_FX_ANIMATION = "HUB_ENERGY_FX_ANIMATION";
	private const float DROP_TIME = 1f;
	private const float PROGRESS_TIME = 1f;

	private GameObject hubMap;
	private rHubMapPanel hubMapRef;
	private int selectedTile = -1;
	private TweenCallback goldDropEnded;

	protected cHubMapPanelView ()
	{
	}

	public void Open (mHub hub, List<mQuest> quests)
	{
		Close ();
		hubMap = Object.Instantiate (Resources.Load (GenericHelper.GetValue<int, string> (kQuests.HUBS, hub.ItemID))) as GameObject;
		hubMap.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		hubMap.transform.localPosition = Vector3.zero;
		// The map starts zoomed in; ZoomMapAndEnableTiles brings it to its size.
		hubMap.transform.localScale = Vector3.one * 1.2f;
		hubMapRef = hubMap.GetComponent<rHubMapPanel> ();
		selectedTile = -1;

		for (int i = 0; i < hubMapRef.questTileList.Count; i++) {
			UIButton tile = hubMapRef.questTileList [i];
			eHubQuestTile tileHandler = tile.GetComponent<eHubQuestTile> ();
			if (tileHandler == null) {
				tileHandler = tile.gameObject.AddComponent<eHubQuestTile> ();
			}
			tileHandler.questIndex = i;
			tile.isEnabled = false;
		}
		NGUITools.SetActive (hubMapRef.selectedTileGlow.gameObject, false);
		NGUITools.SetActive (hubMapRef.progressBarBackground.gameObject, false);
		NGUITools.SetActive (hubMapRef.goldDrop.gameObject, false);
		NGUITools.SetActive (hubMapRef.expDrop.gameObject, false);
		NGUITools.SetActive (hubMapRef.chest.gameObject, false);
		NGUITools.SetActive (hubMapRef.energyFX.gameObject, false);
		UpdateQuestTiles (quests);
	}

	/// <summary>
	/// Each tile shows its quest's name and whether it is locked (above the player's level) or
	/// completed; tiles without a quest are hidden.
	/// </summary>
	public void UpdateQuestTiles (List<mQuest> quests)
	{
		if (hubMapRef == null) {
			return;
		}
		for (int i = 0; i < hubMapRef.questTileList.Count; i++) {
			bool hasQuest = i < quests.Count;
			NGUITools.SetActive (hubMapRef.questTileList [i].gameObject, hasQuest);
			if (!hasQuest) {
				NGUITools.SetActive (hubMapRef.questLockedIconList [i].gameObject, false);
				NGUITools.SetActive (hubMapRef.questCompletedIconList [i].gameObject, false);
				continue;
			}
			mQuest quest = quests [i];
			hubMapRef.questNameLabelList [i].text = Singleton<cLocale>.Instance.GetLocalizedDynamicString (quest.MultiLingualItemName, quest.ItemName);
			NGUITools.SetActive (hubMapRef.questLockedIconList [i].gameObject, quest.UnlockLevel > Singleton<cData>.Instance.PlayerData.Level);
			NGUITools.SetActive (hubMapRef.questCompletedIconList [i].gameObject, quest.CompletionCount >= 1);
		}
	}

	public void ZoomMapAndEnableTiles ()
	{
		if (hubMapRef == null) {
			return;
		}
		hubMap.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.OutQuad);
		foreach (UIButton tile in hubMapRef.questTileList) {
			tile.isEnabled = true;
		}
	}

	/// <summary>
	/// Highlights the tile and walks the character there at kQuests.CHARACTER_SPEED.
	/// </summary>
	public void SelectQuestTile (int index)
	{
		if (hubMapRef == null || index < 0 || index >= hubMapRef.questTileList.Count) {
			return;
		}
		selectedTile = index;
		Transform tile = hubMapRef.questTileList [index].transform;
		NGUITools.SetActive (hubMapRef.selectedTileGlow.gameObject, true);
		hubMapRef.selectedTileGlow.transform.localPosition = tile.localPosition;

		Vector3 target = tile.localPosition + new Vector3 (kQuests.CHARACTER_OFFSET_X, kQuests.CHARACTER_OFFSET_Y, 0f);
		float distance = Vector3.Distance (hubMapRef.character.transform.localPosition, target);
		DOTween.Kill (kQuests.CHARACTER_WALKING_ANIMATION);
		hubMapRef.character.transform.DOLocalMove (target, distance / kQuests.CHARACTER_SPEED).SetEase (Ease.Linear).SetId (kQuests.CHARACTER_WALKING_ANIMATION);
	}

	/// <summary>
	/// Shown over the selected tile while the server works out a quest attempt.
	/// </summary>
	public void StartProgressBar ()
	{
		if (hubMapRef == null) {
			return;
		}
		Singleton<cHubMapPanel>.Instance.IsProgressBarAnimationInProgress = true;
		NGUITools.SetActive (hubMapRef.progressBarBackground.gameObject, true);
		if (selectedTile >= 0) {
			hubMapRef.progressBarBackground.transform.localPosition = hubMapRef.questTileList [selectedTile].transform.localPosition + new Vector3 (0f, kQuests.TILE_OFFSET * 4, 0f);
		}
		hubMapRef.progressBar.fillAmount = 0f;
		DOTween.To (() => hubMapRef.progressBar.fillAmount, x => hubMapRef.progressBar.fillAmount = x, 1f, PROGRESS_TIME).SetLoops (-1).SetId (PROGRESS_BAR_ANIMATION);
	}

	public void StopProgressBar ()
	{
		DOTween.Kill (PROGRESS_BAR_ANIMATION);
		Singleton<cHubMapPanel>.Instance.IsProgressBarAnimationInProgress = false;
		if (hubMapRef != null) {
			hubMapRef.progressBar.fillAmount = 1f;
			NGUITools.SetActive (hubMapRef.progressBarBackground.gameObject, false);
		}
	}

	/// <summary>
	/// Gold and experience rise from the selected tile; onEnd runs when they are gone or the drop
	/// is skipped.
	/// </summary>
	public void PlayGoldDropAnimation (int gold, int exp, TweenCallback onEnd)
	{
		goldDropEnded = onEnd;
		if (hubMapRef == null) {
			GoldDropEnded ();
			return;
		}
		Vector3 start = selectedTile >= 0 ? hubMapRef.questTileList [selectedTile].transform.localPosition : Vector3.zero;
		hubMapRef.goldDropLabel.text = "+" + gold;
		hubMapRef.expDropLabel.text = "+" + exp;
		NGUITools.SetActive (hubMapRef.goldDrop.gameObject, true);
		NGUITools.SetActive (hubMapRef.expDrop.gameObject, true);
		hubMapRef.goldDrop.transform.localPosition = start;
		hubMapRef.expDrop.transform.localPosition = start + new Vector3 (kQuests.TILE_OFFSET * 4, 0f, 0f);
		Sequence sequence = DOTween.Sequence ();
		sequence.Append (hubMapRef.goldDrop.transform.DOLocalMoveY (start.y + kQuests.CHEST_OUT_OF_SCREEN_OFFSET / 2f, DROP_TIME))
			.Join (hubMapRef.expDrop.transform.DOLocalMoveY (start.y + kQuests.CHEST_OUT_OF_SCREEN_OFFSET / 2f, DROP_TIME))
			.AppendCallback (GoldDropEnded);
		sequence.id = kQuests.GOLD_DROP_ANIMATION;
		sequence.Play ();
	}

	/// <summary>
	/// Skips the drop: the drops vanish and the end callback runs at once.
	/// </summary>
	public void StopGoldDropAnimation ()
	{
		DOTween.Kill (kQuests.GOLD_DROP_ANIMATION);
		GoldDropEnded ();
	}

	private void GoldDropEnded ()
	{
		if (hubMapRef != null) {
			NGUITools.SetActive (hubMapRef.goldDrop.gameObject, false);
			NGUITools.SetActive (hubMapRef.expDrop.gameObject, false);
		}
		TweenCallback onEnd = goldDropEnded;
		goldDropEnded = null;
		if (onEnd != null) {
			onEnd ();
		}
	}

	/// <summary>
	/// The reward chest of a mastered quest drops from above the screen onto the selected tile.
	/// </summary>
	public void PlayChestDropAnimation (TweenCallback onEnd)
	{
		if (hubMapRef == null) {
			onEnd ();
			return;
		}
		Vector3 target = selectedTile >= 0 ? hubMapRef.questTileList [selectedTile].transform.localPosition : Vector3.zero;
		NGUITools.SetActive (hubMapRef.chest.gameObject, true);
		hubMapRef.chest.transform.localPosition = target + new Vector3 (0f, kQuests.CHEST_OUT_OF_SCREEN_OFFSET, 0f);
		Sequence sequence = DOTween.Sequence ();
		sequence.Append (hubMapRef.chest.transform.DOLocalMove (target, 0.5f).SetEase (Ease.OutBounce))
			.AppendInterval (0.5f)
			.AppendCallback (() => NGUITools.SetActive (hubMapRef.chest.gameObject, false))
			.AppendCallback (onEnd);
		sequence.Play ();
	}

	public void ShowEnergyFX ()
	{
		if (hubMapRef == null) {
			return;
		}
		NGUITools.SetActive (hubMapRef.energyFX.gameObject, true);
		hubMapRef.energyFX.alpha = 1f;
		DOTween.ToAlpha (() => hubMapRef.energyFX.color, x => hubMapRef.energyFX.color = x, 0f, 1f).SetId (ENERGY_FX_ANIMATION).OnComplete (DestroyEnergyFX);
	}

	public void DestroyEnergyFX ()
	{
		DOTween.Kill (ENERGY_FX_ANIMATION);
		if (hubMapRef != null) {
			NGUITools.SetActive (hubMapRef.energyFX.gameObject, false);
		}
	}

	public void HideMap (bool shouldHide)
	{
		if (hubMap != null) {
			NGUITools.SetActive (hubMap, !shouldHide);
		}
	}

	public void Close ()
	{
		DOTween.Kill (PROGRESS_BAR_ANIMATION);
		DOTween.Kill (ENERGY_FX_ANIMATION);
		DOTween.Kill (kQuests.GOLD_DROP_ANIMATION);
		DOTween.Kill (kQuests.CHARACTER_WALKING_ANIMATION);
		goldDropEnded = null;
		if (hubMap != null) {
			Object.Destroy (hubMap);
		}
		hubMap = null;
		hubMapRef = null;
		selectedTile = -1;
	}
}
