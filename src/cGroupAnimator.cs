/*
 * Fades a group of sprites in and out, and pulses them, using DOTween alpha tweens. FadeOut and
 * FadeIn tween sprites 0 and 1, and also 2 and 3 when the array has more than two entries, all
 * starting together after an optional delay. StartPulse is a coroutine that waits, then builds an
 * endless sequence tagged with UINIQUE_ANIM_ID. StopPulse kills tweens by that same id, so the id
 * must be set for the pulse to be stoppable.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class cGroupAnimator:MonoBehaviour{
	public UISprite[] spriteArray;
	public float fadeOutTime;
	public float fadeInTime;
	/// <summary>
	/// DOTween.Kill removes every tween carrying this id, so any other tween given the same id
	/// stops along with the pulse.
	/// </summary>
	public string UINIQUE_ANIM_ID;
	public float fadeFrom = 0.5f;
	public float fadeTo = 1.0f;
	public float pulseStaytime = 0.1f;
	/// <summary>
	/// Length of each half of a pulse. It is private, so Unity does not show it in the inspector.
	/// </summary>
	private float pulseAnimTime = 1.0f;


	public void FadeOut(float delay = 0) {
		Sequence fade = DOTween.Sequence ();
		if (spriteArray.Length > 0) {
			// Inserting every tween at the same time position makes them run in parallel, so all
			// sprites fade together over fadeOutTime starting at delay.
			fade.Insert (delay, DOTween.ToAlpha (() => spriteArray [0].color, x => spriteArray [0].color = x, 0, fadeOutTime));
			fade.Insert (delay, DOTween.ToAlpha (() => spriteArray [1].color, x => spriteArray [1].color = x, 0, fadeOutTime));
		}
		if (spriteArray.Length > 2) {
			fade.Insert (delay, DOTween.ToAlpha (() => spriteArray [2].color, x => spriteArray [2].color = x, 0, fadeOutTime));
			fade.Insert (delay, DOTween.ToAlpha (() => spriteArray [3].color, x => spriteArray [3].color = x, 0, fadeOutTime));	
		}
		fade.Play ();
	}

	public void FadeIn(float delay = 0) {
		Sequence fade = DOTween.Sequence ();
		if (spriteArray.Length > 0) {
			fade.Insert (delay, DOTween.ToAlpha (() => spriteArray [0].color, x => spriteArray [0].color = x, 1, fadeInTime));
			fade.Insert (delay, DOTween.ToAlpha (() => spriteArray [1].color, x => spriteArray [1].color = x, 1, fadeInTime));
		}
		if (spriteArray.Length > 2) {
			fade.Insert (delay, DOTween.ToAlpha (() => spriteArray [2].color, x => spriteArray [2].color = x, 1, fadeInTime));
			fade.Insert (delay, DOTween.ToAlpha (() => spriteArray [3].color, x => spriteArray [3].color = x, 1, fadeInTime));	
		}
		fade.Play ();
	}

	public IEnumerator StartPulse(float delay = 0) {
		// This only runs when started with StartCoroutine. The wait happens before the sequence
		// exists, so StopPulse called during the wait has nothing to kill.
		yield return new WaitForSeconds (delay);
		Sequence fade = DOTween.Sequence ();
		if (spriteArray.Length > 0) {
			fade.Insert (pulseStaytime, DOTween.ToAlpha (() => spriteArray [0].color, x => spriteArray [0].color = x, fadeFrom, pulseAnimTime));
			fade.Insert (pulseStaytime, DOTween.ToAlpha (() => spriteArray [1].color, x => spriteArray [1].color = x, fadeFrom, pulseAnimTime));
			// Each cycle holds for pulseStaytime, fades to fadeFrom over pulseAnimTime, then fades
			// to fadeTo. With the defaults that is 0.1 + 1 + 1 = 2.1 seconds per loop.
			fade.Insert (pulseStaytime + pulseAnimTime, DOTween.ToAlpha (() => spriteArray [0].color, x => spriteArray [0].color = x, fadeTo, pulseAnimTime));
			fade.Insert (pulseStaytime + pulseAnimTime, DOTween.ToAlpha (() => spriteArray [1].color, x => spriteArray [1].color = x, fadeTo, pulseAnimTime));
		}
		if (spriteArray.Length > 2) {
			fade.Insert (pulseStaytime, DOTween.ToAlpha (() => spriteArray [2].color, x => spriteArray [2].color = x, fadeFrom, pulseAnimTime));
			fade.Insert (pulseStaytime, DOTween.ToAlpha (() => spriteArray [3].color, x => spriteArray [3].color = x, fadeFrom, pulseAnimTime));
			fade.Insert (pulseStaytime + pulseAnimTime, DOTween.ToAlpha (() => spriteArray [2].color, x => spriteArray [2].color = x, fadeTo, pulseAnimTime));
			fade.Insert (pulseStaytime + pulseAnimTime, DOTween.ToAlpha (() => spriteArray [3].color, x => spriteArray [3].color = x, fadeTo, pulseAnimTime));
		}
		// SetLoops(-1) repeats forever, so within this class only StopPulse ends the pulse.
		fade.SetLoops (-1).SetId (UINIQUE_ANIM_ID).Play (); 
	}

	public void StopPulse() {
		DOTween.Kill (UINIQUE_ANIM_ID);
	}
}
