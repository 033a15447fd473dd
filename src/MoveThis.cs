/*
 * Tweens the object, after delayInStart, to a local point scaled by scaleMul and mirrored to
 * negative x when OnAttacker is set; delay plus motion lasts animTime.
 */
using DG.Tweening;
using UnityEngine;

public class MoveThis : MonoBehaviour {
	public bool OnAttacker = false;
	public float animTime = 1.0f;
	public float scaleMul = 1.0f;
	public float delayInStart = 0.0f;

	void Start ()
	{
			float direction = (OnAttacker)? -1 : 1;
			DOTween.Sequence()
				.AppendInterval(delayInStart)
				.Append(transform.DOLocalMove(new Vector3(750*scaleMul * direction, 236 * scaleMul, 0), animTime - delayInStart, false))
				.Play();
	}
}
