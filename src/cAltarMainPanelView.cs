/*
 * Drives the visuals of the altar panel. Open takes the panel from the view cache, pushes it on
 * the view stack under the HUD camera and caches its rAltarMainPanel, which nearly every other
 * method here reads; Close undoes all of this and destroys the panel. The controller singleton
 * cAltarMainPanel supplies the back action and the free-summon flags, while this class holds the
 * DOTween sequences and the chest coroutine so it can stop them. The free-summon chest has a
 * locked state with grey chest and timer (FreeSummonReset) and an active state reached by fading
 * those out (FadeOutGrayChestAndActivate, then FreeSummonActivate). The endless shake from
 * ChestShakeAnimationStart is ended by ChestOpenAnimationStart.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;

public class cAltarMainPanelView : Singleton<cAltarMainPanelView>
{
	/// <summary>
	/// Set by Open from the cached view and nulled by Close, so methods that read it only work
	/// between those two calls.
	/// </summary>
	public rAltarMainPanel altarMainPanelRef;

	public GameObject altarOfHeroes;

	/// <summary>
	/// Holds the endless shake from ChestShakeAnimationStart so ChestOpenAnimationStart can
	/// complete and stop it.
	/// </summary>
	private Sequence chestScaleSequence;

	private Sequence viewHeroesCardsSequence;

	/// <summary>
	/// Always points at the most recent run of FreeSummonChestAnimation, because each run restarts
	/// itself and overwrites this field; Close and FreeSummonReset stop that run.
	/// </summary>
	public Coroutine freeSummonChestAnimationCoroutine;

	/// <summary>
	/// Remembered from Open so Close re-enables the HUD only when Open disabled it.
	/// </summary>
	private bool shouldToggleHUD;

	public rAltarMainPanel AltarMainPanelRef
	{
		get
		{
			return this.altarMainPanelRef;
		}
	}

	protected cAltarMainPanelView()
	{
	}

	public void Open(bool shouldToggleHUD)
	{
		this.shouldToggleHUD = shouldToggleHUD;
		if (shouldToggleHUD)
		{
			Singleton<cHUD>.Instance.DisableHud();
		}
		Singleton<cAudioUtilities>.Instance.PlayBgmAltar();
		// The order below matters: the view must be pushed and parented before its rAltarMainPanel
		// is read, and both LocalizeAllLabels and the card animation use that reference.
		this.altarOfHeroes = Singleton<cViewCache>.Instance.GetView("AltarMainPanel");
		// CloseAltarOfHeroes on the controller is handed to the view stack as the view's close
		// action.
		Singleton<cViewStack>.Instance.PushView(this.altarOfHeroes, new Action(Singleton<cAltarMainPanel>.Instance.CloseAltarOfHeroes), ViewScreen.FullScreen);
		// Parenting under the HUD camera and then zeroing local position and setting unit scale
		// makes the panel sit exactly on that camera, whatever transform it had in the cache.
		this.altarOfHeroes.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
		this.altarOfHeroes.transform.localPosition = Vector3.zero;
		this.altarOfHeroes.transform.localScale = Vector3.one;
		this.altarMainPanelRef = this.altarOfHeroes.GetComponent<rAltarMainPanel>();
		this.LocalizeAllLabels();
		this.AnimateViewHeroesButtonCards();
	}

	public void LocalizeAllLabels()
	{
		Singleton<cLocale>.Instance.SetLabelString("KEY_ASSIGN", this.altarMainPanelRef.assignButtonLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ENHANCE", this.altarMainPanelRef.enhanceButtonLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_EVOLVE", this.altarMainPanelRef.evolveButtonLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_SUMMON", this.altarMainPanelRef.summonButtonLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_MY_HEROES", this.altarMainPanelRef.viewHeroesButtonLabel);
	}

	/// <summary>
	/// One loop lasts 0.3 closed + 0.7 wait + 0.3 open + 10 wait = 11.3 seconds, and repeats
	/// forever (-1). The sequence is stored so a new Open or Close kills it.
	/// </summary>
	private void AnimateViewHeroesButtonCards()
	{
		this.viewHeroesCardsSequence.Kill(false);
		Sequence sequence = DOTween.Sequence();
		this.viewHeroesCardsSequence = sequence;
		sequence.Append(this.altarMainPanelRef.viewHeroesButtonCard1.transform.DOLocalMove(kAltarOfHeroes.CLOSED_CARDS_POSITION, 0.3f, false)).Join(this.altarMainPanelRef.viewHeroesButtonCard1.transform.DOLocalRotate(kAltarOfHeroes.CLOSED_CARDS_ANGLE, 0.3f, RotateMode.Fast)).Join(this.altarMainPanelRef.viewHeroesButtonCard2.transform.DOLocalMove(kAltarOfHeroes.CLOSED_CARDS_POSITION, 0.3f, false)).Join(this.altarMainPanelRef.viewHeroesButtonCard2.transform.DOLocalRotate(kAltarOfHeroes.CLOSED_CARDS_ANGLE, 0.3f, RotateMode.Fast)).Join(this.altarMainPanelRef.viewHeroesButtonCard3.transform.DOLocalMove(kAltarOfHeroes.CLOSED_CARDS_POSITION, 0.3f, false)).Join(this.altarMainPanelRef.viewHeroesButtonCard3.transform.DOLocalRotate(kAltarOfHeroes.CLOSED_CARDS_ANGLE, 0.3f, RotateMode.Fast)).Join(DOTween.ToAlpha(() => this.altarMainPanelRef.viewHeroesButtonUpperGlow.color, delegate(Color x)
		{
			this.altarMainPanelRef.viewHeroesButtonUpperGlow.color = x;
		}, 0f, 0.1f)).AppendInterval(0.7f).Append(this.altarMainPanelRef.viewHeroesButtonCard1.transform.DOLocalMove(kAltarOfHeroes.OPENED_CARD_1_POSITION, 0.3f, false)).Join(this.altarMainPanelRef.viewHeroesButtonCard1.transform.DOLocalRotate(kAltarOfHeroes.OPENED_CARD_1_ANGLE, 0.3f, RotateMode.Fast)).Join(this.altarMainPanelRef.viewHeroesButtonCard2.transform.DOLocalMove(kAltarOfHeroes.OPENED_CARD_2_POSITION, 0.3f, false)).Join(this.altarMainPanelRef.viewHeroesButtonCard2.transform.DOLocalRotate(kAltarOfHeroes.OPENED_CARD_2_ANGLE, 0.3f, RotateMode.Fast)).Join(this.altarMainPanelRef.viewHeroesButtonCard3.transform.DOLocalMove(kAltarOfHeroes.OPENED_CARD_3_POSITION, 0.3f, false)).Join(this.altarMainPanelRef.viewHeroesButtonCard3.transform.DOLocalRotate(kAltarOfHeroes.OPENED_CARD_3_ANGLE, 0.3f, RotateMode.Fast)).Join(DOTween.ToAlpha(() => this.altarMainPanelRef.viewHeroesButtonUpperGlow.color, delegate(Color x)
		{
			this.altarMainPanelRef.viewHeroesButtonUpperGlow.color = x;
		}, 1f, 0.2f)).AppendInterval(10f).SetLoops(-1);
		sequence.Play();
	}

	public void Close()
	{
		if (this.shouldToggleHUD)
		{
			Singleton<cHUD>.Instance.EnableHud();
		}
		if (this.freeSummonChestAnimationCoroutine != null)
		{
			base.StopCoroutine(this.freeSummonChestAnimationCoroutine);
		}
		this.viewHeroesCardsSequence.Kill(false);
		this.viewHeroesCardsSequence = null;
		Singleton<cViewStack>.Instance.PopView(this.altarOfHeroes);
		UnityEngine.Object.Destroy(this.altarMainPanelRef.gameObject);
		this.altarOfHeroes = null;
		this.altarMainPanelRef = null;
	}

	public void ShowAssignBackground()
	{
		this.EnableChampionsBackground();
		this.EnableSummonBackground(false);
		this.UpdateAltarButton(this.altarMainPanelRef.assignButton, this.altarMainPanelRef.assignButtonLabel, true, false);
		this.UpdateAltarButton(this.altarMainPanelRef.enhanceButton, this.altarMainPanelRef.enhanceButtonLabel, false, false);
		this.UpdateAltarButton(this.altarMainPanelRef.evolveButton, this.altarMainPanelRef.evolveButtonLabel, false, false);
		this.UpdateAltarButton(this.altarMainPanelRef.summonButton, this.altarMainPanelRef.summonButtonLabel, false, true);
	}

	public void ShowEnhanceBackground()
	{
		this.EnableEnhanceBackground();
		this.EnableSummonBackground(false);
		this.UpdateAltarButton(this.altarMainPanelRef.assignButton, this.altarMainPanelRef.assignButtonLabel, false, false);
		this.UpdateAltarButton(this.altarMainPanelRef.enhanceButton, this.altarMainPanelRef.enhanceButtonLabel, true, false);
		this.UpdateAltarButton(this.altarMainPanelRef.evolveButton, this.altarMainPanelRef.evolveButtonLabel, false, false);
		this.UpdateAltarButton(this.altarMainPanelRef.summonButton, this.altarMainPanelRef.summonButtonLabel, false, true);
	}

	public void ShowEvolveBackground()
	{
		this.EnableEvolveBackground();
		this.EnableSummonBackground(false);
		this.UpdateAltarButton(this.altarMainPanelRef.assignButton, this.altarMainPanelRef.assignButtonLabel, false, false);
		this.UpdateAltarButton(this.altarMainPanelRef.enhanceButton, this.altarMainPanelRef.enhanceButtonLabel, false, false);
		this.UpdateAltarButton(this.altarMainPanelRef.evolveButton, this.altarMainPanelRef.evolveButtonLabel, true, false);
		this.UpdateAltarButton(this.altarMainPanelRef.summonButton, this.altarMainPanelRef.summonButtonLabel, false, true);
	}

	public void ShowSummonBackground()
	{
		// The normal foregrounds are hidden here, so no tint is applied.
		this.EnableSummonBackground(true);
		this.UpdateAltarButton(this.altarMainPanelRef.assignButton, this.altarMainPanelRef.assignButtonLabel, false, false);
		this.UpdateAltarButton(this.altarMainPanelRef.enhanceButton, this.altarMainPanelRef.enhanceButtonLabel, false, false);
		this.UpdateAltarButton(this.altarMainPanelRef.evolveButton, this.altarMainPanelRef.evolveButtonLabel, false, false);
		this.UpdateAltarButton(this.altarMainPanelRef.summonButton, this.altarMainPanelRef.summonButtonLabel, true, true);
	}

	/// <summary>
	/// Regular tabs swap between "tabSelected" and "tabUnselected", recolor their label and, when
	/// selected, slide the glow line to the button's x over 0.4 seconds. The summon tab only swaps
	/// between its own two sprites, so it never moves the glow line or changes label color. Each
	/// Show method passes isSummonTab true only for the summon button, so one regular tab, or only
	/// the summon tab, ends up selected.
	/// </summary>
	public void UpdateAltarButton(UIButton button, UILabel buttonLabel, bool state, bool isSummonTab = false)
	{
		if (!isSummonTab)
		{
			if (state)
			{
				button.normalSprite = "tabSelected";
				Sequence sequence = DOTween.Sequence();
				sequence.Append(this.altarMainPanelRef.tabGlowLine.transform.DOLocalMoveX(button.transform.localPosition.x, 0.4f, false)).Play();
				GenericHelper.SetSelectedTabTextColor(buttonLabel);
			}
			else
			{
				button.normalSprite = "tabUnselected";
				GenericHelper.SetUnselectedTabTextColor(buttonLabel);
			}
		}
		else if (state)
		{
			button.normalSprite = "summonTabSelected";
		}
		else
		{
			button.normalSprite = "summonTabUnselected";
		}
	}

	/// <summary>
	/// Coroutine: does nothing unless the caller starts it with StartCoroutine; after a one-second
	/// delay it shows the summon button and the free-summon scale-tween object.
	/// </summary>
	public IEnumerator EnableSummonBtn()
	{
		yield return new WaitForSeconds(1f);
		this.altarMainPanelRef.summonButton.gameObject.SetActive(true);
		this.altarMainPanelRef.freeSummonBtnTweenScale.gameObject.SetActive(true);
	}

	public void ChestOpenAnimationStart()
	{
		// Kill(true) completes the endless shake before stopping it, and the scale is then reset
		// to one, so the open animation starts from a known transform.
		this.chestScaleSequence.Kill(true);
		this.DisableDailySummonParticleEffect();
		this.altarMainPanelRef.animatedChest.transform.localScale = Vector3.one;
		Sequence sequence = DOTween.Sequence();
		// Yoyo with 2 loops grows the chest to 1.12 over 0.2 seconds and shrinks it back, 0.4
		// seconds in all.
		sequence.Append(this.altarMainPanelRef.animatedChest.transform.DOScale(new Vector3(1.12f, 1.12f, 1f), 0.2f).SetEase(Ease.InCubic)).SetLoops(2, LoopType.Yoyo).Play();
		SNSUISpriteAnimation component = this.altarMainPanelRef.animatedChest.GetComponent<SNSUISpriteAnimation>();
		component.enabled = true;
		// ChestOpenAnimationComplete is registered as the sprite animation's completion callback,
		// with the chest GameObject as its argument.
		component.onComplete(new SNSUISpriteAnimation.OnCompleteDelegate(this.ChestOpenAnimationComplete), this.altarMainPanelRef.animatedChest.gameObject);
		component.Play();
		Singleton<cAudioUtilities>.Instance.PlaySfxSummonChestOpen();
		Singleton<cAudioUtilities>.Instance.PlaySfxQuestGetHero();
	}

	public void ChestOpenAnimationComplete(object obj)
	{
	}

	public void ChestShakeAnimationStart()
	{
		Singleton<cAudioUtilities>.Instance.PlaySfxSummonChestClick();
		this.chestScaleSequence = DOTween.Sequence();
		// Punches 4 units along x for 0.25 seconds with 8 vibrations and loops forever, so it runs
		// until ChestOpenAnimationStart kills it.
		this.chestScaleSequence.Append(this.altarMainPanelRef.animatedChest.transform.DOPunchPosition(new Vector3(4f, 0f, 0f), 0.25f, 8, 1f, false).SetEase(Ease.InCubic)).SetLoops(-1, LoopType.Yoyo).Play();
	}

	/// <summary>
	/// Called when the grey chest fade in FadeOutGrayChestAndActivate finishes. It rewinds and
	/// disables the chest sprite animation, makes the chest tappable, hides the grey chest and
	/// timer, shows the particles and starts the bounce loop.
	/// </summary>
	public void FreeSummonActivate()
	{
		SNSUISpriteAnimation component = this.altarMainPanelRef.animatedChest.GetComponent<SNSUISpriteAnimation>();
		component.enabled = false;
		component.ResetToBeginning();
		this.altarMainPanelRef.freeSummonCollider.enabled = true;
		this.altarMainPanelRef.greyChest.SetActive(false);
		this.altarMainPanelRef.timerHolder.SetActive(false);
		this.EnableDailySummonParticleEffect();
		this.freeSummonChestAnimationCoroutine = base.StartCoroutine(this.FreeSummonChestAnimation());
	}

	/// <summary>
	/// One cycle shakes for 2 seconds at strength 3, jumps to y 20 in 0.5 seconds and bounces down
	/// to y 6.63 in 0.5 seconds: 3 seconds of motion, then 2 seconds at rest, since the next run
	/// starts 5 seconds after this one.
	/// </summary>
	public IEnumerator FreeSummonChestAnimation()
	{
		Sequence hideIconSequence = DOTween.Sequence();
		hideIconSequence.Append(this.altarMainPanelRef.animatedChest.transform.DOShakePosition(2f, 3f, 10, 90f, false).SetEase(Ease.InCubic)).Append(this.altarMainPanelRef.animatedChest.transform.DOLocalMoveY(20f, 0.5f, false).SetEase(Ease.OutExpo)).Append(this.altarMainPanelRef.animatedChest.transform.DOLocalMoveY(6.63f, 0.5f, false).SetEase(Ease.OutBounce)).Play();
		yield return new WaitForSeconds(5f);
		this.freeSummonChestAnimationCoroutine = base.StartCoroutine(this.FreeSummonChestAnimation());
		yield break;
	}

	public void CheckViewToDisplayParticleEffect()
	{
		// The particles show only while this panel is the top view and the controller reports a
		// free summon; otherwise they are hidden, but only while the panel still exists, since
		// after Close the reference is null.
		if (Singleton<cViewStack>.Instance.GetTopView() != null && Singleton<cViewStack>.Instance.GetTopView() == this.altarOfHeroes && Singleton<cAltarMainPanel>.Instance.freeSummonAvailable)
		{
			this.EnableDailySummonParticleEffect();
		}
		else if (this.altarMainPanelRef != null)
		{
			this.DisableDailySummonParticleEffect();
		}
	}

	public void EnableDailySummonParticleEffect()
	{
		this.altarMainPanelRef.particleCamera.SetActive(true);
	}

	public void DisableDailySummonParticleEffect()
	{
		this.altarMainPanelRef.particleCamera.SetActive(false);
	}

	/// <summary>
	/// Both fades reuse an existing TweenAlpha or add one, rewind it, and fade to alpha 0 over 0.7
	/// seconds; they start together, and only the grey chest fade's finish calls
	/// FreeSummonActivate.
	/// </summary>
	public void FadeOutGrayChestAndActivate()
	{
		TweenAlpha tweenAlpha = this.altarMainPanelRef.timerHolder.GetComponent<TweenAlpha>();
		if (tweenAlpha == null)
		{
			tweenAlpha = this.altarMainPanelRef.timerHolder.AddComponent<TweenAlpha>();
		}
		tweenAlpha.ResetToBeginning();
		tweenAlpha.duration = 0.7f;
		tweenAlpha.to = 0f;
		tweenAlpha.enabled = true;
		tweenAlpha.PlayForward();
		TweenAlpha tweenAlpha2 = this.altarMainPanelRef.greyChest.GetComponent<TweenAlpha>();
		if (tweenAlpha2 == null)
		{
			tweenAlpha2 = this.altarMainPanelRef.greyChest.AddComponent<TweenAlpha>();
		}
		tweenAlpha2.ResetToBeginning();
		tweenAlpha2.duration = 0.7f;
		tweenAlpha2.to = 0f;
		tweenAlpha2.enabled = true;
		tweenAlpha2.SetOnFinished(new EventDelegate.Callback(this.FreeSummonActivate));
		tweenAlpha2.PlayForward();
	}

	/// <summary>
	/// Undoes FreeSummonActivate: clears the controller's dailySummonStarted flag, stops the bounce
	/// loop, rewinds the sprite animation, shows the grey chest and timer again, blocks taps on the
	/// chest and hides the particles.
	/// </summary>
	public void FreeSummonReset()
	{
		Singleton<cAltarMainPanel>.Instance.dailySummonStarted = false;
		if (this.freeSummonChestAnimationCoroutine != null)
		{
			base.StopCoroutine(this.freeSummonChestAnimationCoroutine);
			this.freeSummonChestAnimationCoroutine = null;
		}
		SNSUISpriteAnimation component = this.altarMainPanelRef.animatedChest.GetComponent<SNSUISpriteAnimation>();
		component.enabled = false;
		component.ResetToBeginning();
		this.altarMainPanelRef.greyChest.SetActive(true);
		this.altarMainPanelRef.timerHolder.SetActive(true);
		this.altarMainPanelRef.freeSummonCollider.enabled = false;
		this.altarMainPanelRef.timerHolder.GetComponent<UISprite>().color = new Color(255f, 255f, 255f, 255f);
		this.altarMainPanelRef.greyChest.GetComponent<UISprite>().color = new Color(255f, 255f, 255f, 255f);
		this.DisableDailySummonParticleEffect();
	}

	public void AnimateHeroButton()
	{
		Sequence sequence = DOTween.Sequence();
		// Scales the label's parent to 1.3 over 0.5 seconds and back, one second in all.
		sequence.Append(this.altarMainPanelRef.viewHeroesButtonLabel.transform.parent.transform.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.5f).SetEase(Ease.Linear)).SetLoops(2, LoopType.Yoyo).Play();
	}

	public void DisableSummonScaleTween()
	{
		this.altarMainPanelRef.freeSummonBtnTweenScale.PlayReverse();
		this.altarMainPanelRef.summonBtnTweenScale.PlayReverse();
	}

	public void SetFreeSummonTimer(string time)
	{
		this.altarMainPanelRef.timer.text = time;
	}

	public void AnimateSummonTapBtn()
	{
		Sequence sequence = DOTween.Sequence();
		// Because the yoyo replays the whole sequence backwards, it runs as wait 1 s, grow 1 s,
		// shrink 1 s, wait 1 s: 4 seconds in all.
		sequence.AppendInterval(1f).Append(this.altarMainPanelRef.summonButton.transform.DOScale(new Vector3(1.1f, 1.1f, 0f), 1f).SetEase(Ease.InExpo)).SetLoops(2, LoopType.Yoyo).Play();
	}

	/// <summary>
	/// Sets both foreground textures to white, which shows them untinted; the Enhance and Evolve
	/// variants apply one shared tint to both.
	/// </summary>
	public void EnableChampionsBackground()
	{
		this.altarMainPanelRef.foreground1.color = new Color(1f, 1f, 1f);
		this.altarMainPanelRef.foreground2.color = new Color(1f, 1f, 1f);
	}

	public void EnableEnhanceBackground()
	{
		this.altarMainPanelRef.foreground1.color = new Color(0.21568628f, 0.45490196f, 1f);
		this.altarMainPanelRef.foreground2.color = new Color(0.21568628f, 0.45490196f, 1f);
	}

	public void EnableEvolveBackground()
	{
		this.altarMainPanelRef.foreground1.color = new Color(0.5921569f, 1f, 0.5764706f);
		this.altarMainPanelRef.foreground2.color = new Color(0.5921569f, 1f, 0.5764706f);
	}

	/// <summary>
	/// The summon foregrounds and the normal foregrounds are always toggled opposite each other, so
	/// only one pair is visible.
	/// </summary>
	public void EnableSummonBackground(bool enable)
	{
		NGUITools.SetActive(this.altarMainPanelRef.summonForeground1.gameObject, enable);
		NGUITools.SetActive(this.altarMainPanelRef.summonForeground2.gameObject, enable);
		NGUITools.SetActive(this.altarMainPanelRef.foreground1.gameObject, !enable);
		NGUITools.SetActive(this.altarMainPanelRef.foreground2.gameObject, !enable);
	}

	public void UpdateResourceLabels()
	{
	}

	public void EnableAllButtons(bool state)
	{
		// The close button is included, so disabling locks leaving the panel as well as switching
		// tabs.
		this.altarMainPanelRef.assignButton.isEnabled = state;
		this.altarMainPanelRef.enhanceButton.isEnabled = state;
		this.altarMainPanelRef.evolveButton.isEnabled = state;
		this.altarMainPanelRef.summonButton.isEnabled = state;
		this.altarMainPanelRef.closeButton.isEnabled = state;
	}

	public void EnableBlocker()
	{
		this.altarMainPanelRef.blocker.SetActive(true);
	}

	public void DisableBlocker()
	{
		this.altarMainPanelRef.blocker.SetActive(false);
	}

	public void FadeOutHeader(bool shouldHide)
	{
		// shouldHide true gives end alpha 0 and false gives 1, reached over 0.25 seconds.
		int endValue = Convert.ToInt32(!shouldHide);
		Sequence sequence = DOTween.Sequence();
		sequence.Append(DOTween.ToAlpha(() => this.altarMainPanelRef.headerContainer.color, delegate(Color x)
		{
			this.altarMainPanelRef.headerContainer.color = x;
		}, (float)endValue, 0.25f)).Play();
	}
}
