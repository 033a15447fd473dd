using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// The tutorial's view: builds the assistant, popups and arrows over the HUD, shows the assistant's
/// messages and runs the popup animations. A tap on the message runs the tutorial's next step.
/// </summary>
public class cTutorialViewNew : Singleton<cTutorialViewNew>
{
	private const string PREFAB_TUTORIAL = "Tutorial";

	public GameObject tutorial;
	public rTutorial refTutorial;

	public Sequence moveSequence;
	public float recoverAccountDefaultY;
	public Vector3 assitantPopupAnimatedScale = new Vector3(1.1f, 1.1f, 1f);

	private int assistantMessageDefaultHeight;
	private Dictionary<UIWidget, int> hudDefaultDepths = new Dictionary<UIWidget, int>();

	protected cTutorialViewNew()
	{
	}

	public void InstantiateTutorial()
	{
		if (tutorial != null)
			return;

		tutorial = Instantiate(Resources.Load(PREFAB_TUTORIAL)) as GameObject;
		tutorial.name = PREFAB_TUTORIAL;
		tutorial.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		tutorial.transform.localPosition = Vector3.zero;
		tutorial.transform.localScale = Vector3.one;
		refTutorial = tutorial.GetComponent<rTutorial>();

		recoverAccountDefaultY = refTutorial.recoverAccount.transform.localPosition.y;
		assistantMessageDefaultHeight = refTutorial.assistantMessage.height;
		NGUITools.SetActive(refTutorial.assistant, false);
		SetHudEnableOrDisable(false);
	}

	/// <summary>
	/// A second message follows one already on screen, so only its text fades in; a first message
	/// pops the assistant up. A strip height of 0 keeps the layout's height.
	/// </summary>
	public void ShowAssistant(string key, bool isSecondMessage, Dictionary<string, string> dynamicDataDictionary, int textStripHeight)
	{
		bool isQuestAssistant = Singleton<cTutorialNew>.Instance.tutorialStep == cTutorialNew.TUTORIAL_STEP.DoQuest;
		bool showsEquipments = Singleton<cTutorialNew>.Instance.tutorialStep == cTutorialNew.TUTORIAL_STEP.PurchaseWeapon;

		NGUITools.SetActive(refTutorial.assistant, true);
		refTutorial.assistantBlocker.SetActive(true);
		refTutorial.registerName.SetActive(false);
		refTutorial.assistantQuestImage.SetActive(isQuestAssistant);
		refTutorial.assistantImage.GetComponent<UISprite>().enabled = !isQuestAssistant;
		refTutorial.equipments.SetActive(showsEquipments);

		refTutorial.assistantMessage.height = textStripHeight > 0 ? textStripHeight : assistantMessageDefaultHeight;
		refTutorial.assistantLbl.text = Singleton<cLocale>.Instance.GetStringWithFormat(key, dynamicDataDictionary);

		if (isSecondMessage)
		{
			refTutorial.assistantLbl.alpha = 0;
			SmoothLabelFading(1, refTutorial.assistantLbl, 0.3f);
		}
		else
		{
			refTutorial.assistantLbl.alpha = 1;
			AnimateAssistantPopup(refTutorial.assistantMessage.gameObject, Vector3.one, 0.3f, Ease.OutBack);
		}
	}

	public void HideAssistant()
	{
		if (refTutorial != null)
			NGUITools.SetActive(refTutorial.assistant, false);
	}

	/// <summary>
	/// The tap on the assistant's message: the tutorial goes on with its current step.
	/// </summary>
	public void AssistantTapped()
	{
		if (refTutorial == null || !refTutorial.tapToContinue.enabled)
			return;

		Singleton<cTutorialNew>.Instance.ExucuteTutorialStep();
	}

	public void MoveYAnimation(Transform target, float delay, float endY, float duration, Ease ease)
	{
		if (moveSequence != null)
			moveSequence.Kill();

		moveSequence = DOTween.Sequence();
		moveSequence.AppendInterval(delay).Append(target.DOLocalMoveY(endY, duration).SetEase(ease)).Play();
	}

	public void AnimateAssistantPopup(GameObject popup, Vector3 endScale, float duration, Ease ease)
	{
		DOTween.Kill(popup.transform);
		popup.transform.localScale = Vector3.zero;
		popup.transform.DOScale(endScale, duration).SetEase(ease).SetId(popup.transform);
	}

	/// <summary>
	/// Pulses the popup between its size and the given scale for as long as it is shown.
	/// </summary>
	public void AnimatePopupYoyo(GameObject popup, Vector3 animatedScale, float delay, float duration, Ease ease)
	{
		DOTween.Kill(popup.transform);
		popup.transform.localScale = Vector3.one;
		popup.transform.DOScale(animatedScale, duration).SetEase(ease).SetDelay(delay).SetLoops(-1, LoopType.Yoyo).SetId(popup.transform);
	}

	/// <summary>
	/// Fades the label out (0) or in (1).
	/// </summary>
	public void SmoothLabelFading(int endAlpha, UILabel label, float duration)
	{
		NGUITools.SetActive(label.gameObject, true);
		DOTween.To(() => label.alpha, x => label.alpha = x, endAlpha, duration);
	}

	/// <summary>
	/// The assistant flies into the goals button and shrinks away; the goals badge comes back and
	/// the view is closed.
	/// </summary>
	public void AnimateAssistantToGoals(GameObject assistantRoot, GameObject goals, GameObject goalsNotification, Vector3 endScale, float duration, Ease ease)
	{
		Vector3 goalsPosition = assistantRoot.transform.parent.InverseTransformPoint(goals.transform.position);
		Sequence sequence = DOTween.Sequence();
		sequence.Append(assistantRoot.transform.DOLocalMove(goalsPosition, duration).SetEase(ease))
			.Join(assistantRoot.transform.DOScale(endScale, duration).SetEase(ease))
			.AppendCallback(() =>
			{
				goalsNotification.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
				Close();
			}).Play();
	}

	public void SaveHudDefaultDepth()
	{
		rHUD hudRefs = Singleton<cHUD>.Instance.hudRefs;
		hudDefaultDepths.Clear();
		foreach (UIWidget widget in new UIWidget[] { hudRefs.menu, hudRefs.menuBtnLabel, hudRefs.job, hudRefs.QuestsBtnLbl, hudRefs.attack, hudRefs.attackBtnLbl })
		{
			hudDefaultDepths[widget] = widget.depth;
		}
	}

	public void SetHudDefaultDepth()
	{
		foreach (KeyValuePair<UIWidget, int> pair in hudDefaultDepths)
		{
			if (pair.Key != null)
				pair.Key.depth = pair.Value;
		}
	}

	/// <summary>
	/// The HUD buttons no step leads to are off while the tutorial runs.
	/// </summary>
	public void SetHudEnableOrDisable(bool enable)
	{
		rHUD hudRefs = Singleton<cHUD>.Instance.hudRefs;
		foreach (GameObject button in new GameObject[] { hudRefs.moreBtn, hudRefs.goals, hudRefs.dominionBtn })
		{
			UIButton uiButton = button != null ? button.GetComponent<UIButton>() : null;
			if (uiButton != null)
				uiButton.isEnabled = enable;
		}
	}

	public void Close()
	{
		if (tutorial != null)
		{
			Destroy(tutorial);
			tutorial = null;
		}
	}
}
