using DG.Tweening;
using UnityEngine;

/// <summary>
/// The progress bar over an object while an action (purchase, sale, upgrade, harvest ...) runs: the
/// bar keeps filling until the action is over (readyForDestroy), then up to two reward pop-ups (an
/// icon with a value) jump from the object and the bar removes itself.
/// </summary>
public class eProgressBar : MonoBehaviour
{
	private const float FILL_TIME = 1f;
	private const float POPUP_TIME = 0.8f;
	private const float POPUP_JUMP = 80f;
	private const string COINS_ICON = "jump_coins";

	public UISprite barWidget;
	public UISprite barBgWidget;
	public UILabel caption;
	public UISprite plusIcon1;
	public UILabel plusValue1;
	public UISprite plusIcon2;
	public UILabel plusValue2;

	public bool readyForDestroy;

	private float progress;
	private int popupCount;
	private Vector3 popupStart;
	private bool isCancelled;
	private bool isFinished;

	void Start ()
	{
		NGUITools.SetActive (plusIcon1.gameObject, false);
		NGUITools.SetActive (plusValue1.gameObject, false);
		NGUITools.SetActive (plusIcon2.gameObject, false);
		NGUITools.SetActive (plusValue2.gameObject, false);
	}

	/// <summary>
	/// Prepares the pop-ups shown when the bar ends: count 1 or 2, starting at center, drawn at depth.
	/// </summary>
	public void SetupAnimation (int count, Vector3 center, int depth, string icon1, string value1, string icon2, string value2)
	{
		popupCount = Mathf.Clamp (count, 0, 2);
		popupStart = center;
		plusIcon1.spriteName = icon1;
		plusValue1.text = "+" + value1;
		plusIcon2.spriteName = icon2;
		plusValue2.text = "+" + value2;
		plusIcon1.depth = depth;
		plusValue1.depth = depth;
		plusIcon2.depth = depth;
		plusValue2.depth = depth;
	}

	/// <summary>
	/// The coins pop-up shows the given amount instead.
	/// </summary>
	public void CoinsValueOverride (string coins)
	{
		if (plusIcon1.spriteName == COINS_ICON) {
			plusValue1.text = "+" + coins;
		} else if (plusIcon2.spriteName == COINS_ICON) {
			plusValue2.text = "+" + coins;
		} else if (popupCount < 2) {
			UISprite icon = popupCount == 0 ? plusIcon1 : plusIcon2;
			UILabel value = popupCount == 0 ? plusValue1 : plusValue2;
			icon.spriteName = COINS_ICON;
			value.text = "+" + coins;
			popupCount++;
		}
	}

	/// <summary>
	/// No pop-ups: the bar goes as soon as it is ready.
	/// </summary>
	public void CancelAnimation ()
	{
		isCancelled = true;
	}

	void Update ()
	{
		if (isFinished) {
			return;
		}
		progress += Time.deltaTime / FILL_TIME;
		if (progress >= 1f) {
			if (!readyForDestroy) {
				progress -= 1f;
			} else {
				Finish ();
				return;
			}
		}
		barWidget.fillAmount = progress;
	}

	private void Finish ()
	{
		isFinished = true;
		barWidget.fillAmount = 1f;
		if (isCancelled || popupCount == 0) {
			Destroy (gameObject);
			return;
		}
		NGUITools.SetActive (barWidget.gameObject, false);
		NGUITools.SetActive (barBgWidget.gameObject, false);
		NGUITools.SetActive (caption.gameObject, false);
		Sequence sequence = DOTween.Sequence ();
		AddPopup (sequence, plusIcon1, plusValue1, 0f);
		if (popupCount > 1) {
			AddPopup (sequence, plusIcon2, plusValue2, -POPUP_JUMP / 2f);
		}
		sequence.AppendCallback (() => Destroy (gameObject));
		sequence.Play ();
	}

	private void AddPopup (Sequence sequence, UISprite icon, UILabel value, float yOffset)
	{
		NGUITools.SetActive (icon.gameObject, true);
		NGUITools.SetActive (value.gameObject, true);
		icon.transform.localPosition = popupStart + new Vector3 (0f, yOffset, 0f);
		value.transform.localPosition = popupStart + new Vector3 (POPUP_JUMP / 2f, yOffset, 0f);
		sequence.Join (icon.transform.DOLocalMoveY (popupStart.y + yOffset + POPUP_JUMP, POPUP_TIME));
		sequence.Join (value.transform.DOLocalMoveY (popupStart.y + yOffset + POPUP_JUMP, POPUP_TIME));
	}
}
