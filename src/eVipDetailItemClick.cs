/*
 * Toggles the two reward tooltips of a VIP detail row. Clicking a hidden tip shows it, fades it in
 * over two seconds, holds it for half a second, fades it out over two seconds and then hides it.
 * Clicking a visible tip kills its tween and hides it at once.
 */
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("Scripts/Events/eVipDetailItemClick")]
public class eVipDetailItemClick : MonoBehaviour {
	private rVipDetailItem refs;
	public void Start()
	{
		// The click handlers below depend on this cached reference, so they must not run before
		// Start.
		refs = gameObject.GetComponent<rVipDetailItem>();
	}
	public void Reward1Click()
	{
		if(refs.reward1Tip.gameObject.activeSelf) {
			// Each tween ID combines the reward slot with the row's badge number text, so one
			// row's fade can be killed without touching other rows.
			DOTween.Kill("FADE_ANIM_VIP1" + refs.badgeNumberLbl.text);
			NGUITools.SetActive(refs.reward1Tip.gameObject, false);
		} else {
			// Alpha is set to 0 first so that the fade-in starts from invisible.
			refs.reward1Tip.alpha = 0;
			NGUITools.SetActive(refs.reward1Tip.gameObject, true);
			DOTween.Sequence ()
				.Append(DOTween.ToAlpha (() => refs.reward1Tip.color, x => refs.reward1Tip.color = x, 1, 2))
					.AppendInterval(0.5f)
				.Append(DOTween.ToAlpha (() => refs.reward1Tip.color, x => refs.reward1Tip.color = x, 0, 2))
				.AppendCallback (Reward1AnimComplete)
				.SetRecyclable (true)
				.SetId ("FADE_ANIM_VIP1" + refs.badgeNumberLbl.text)
				.Play ();
		}	
	}
	public void Reward2Click()
	{
		if(refs.reward2Tip.gameObject.activeSelf) {
			DOTween.Kill("FADE_ANIM_VIP2" + refs.badgeNumberLbl.text);
			NGUITools.SetActive(refs.reward2Tip.gameObject, false);
		} else {
			refs.reward2Tip.alpha = 0;
			NGUITools.SetActive(refs.reward2Tip.gameObject, true);
			DOTween.Sequence ()
				.Append(DOTween.ToAlpha (() => refs.reward2Tip.color, x => refs.reward2Tip.color = x, 1, 2))
					.AppendInterval(0.5f)
				.Append(DOTween.ToAlpha (() => refs.reward2Tip.color, x => refs.reward2Tip.color = x, 0, 2))
				.AppendCallback (Reward2AnimComplete)
				.SetRecyclable (true)
				.SetId ("FADE_ANIM_VIP2" + refs.badgeNumberLbl.text)
				.Play ();
		}
	}

	/// <summary>
	/// Sequence callback that hides the tip once the fade-out finishes.
	/// </summary>
	public void Reward1AnimComplete() {
		NGUITools.SetActive(refs.reward1Tip.gameObject, false);
	}

	public void Reward2AnimComplete() {
		NGUITools.SetActive(refs.reward2Tip.gameObject, false);
	}
}
