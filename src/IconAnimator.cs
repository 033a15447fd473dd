/*
 * Bobs an icon's sprite in an endless DOTween loop: it moves 8 units down in local space and back,
 * each leg linear over 0.45 seconds, then pauses for the given delay, so a delay of 1 gives a 1.9
 * second cycle. The sequence is stored on the icon, so a later StartAnimation can rewind and
 * replace it.
 */
using DG.Tweening;
using UnityEngine;

public class IconAnimator
{
    public void StartAnimation(float delay, mIsoIcon icon)
    {
        Transform iconTransform = icon.IconSprite.gameObject.transform;

        // Any running sequence is rewound to its start position and killed first, so two loops never drive the same transform.
        if (icon.AnimationSequence != null)
        {
            icon.AnimationSequence.Rewind();
            icon.AnimationSequence.Kill(false);
        }

        // The rest point is read only after the rewind; a restart mid-loop would otherwise take a
        // lowered position as home and the icon would drift down.
        Vector3 iconPos = iconTransform.localPosition;
        Vector3 targetPos = new Vector3(iconPos.x, iconPos.y - 8.0f, iconPos.z);
        var animDelay = 0.45f;

        icon.AnimationSequence = DOTween.Sequence().SetLoops(-1);
        Tweener t1 = DOTween.To(() => {return iconTransform.localPosition;}, (p) => {
            iconTransform.localPosition = p;}, targetPos, animDelay).SetEase(Ease.Linear);
        Tweener t2 = DOTween.To(() => {return iconTransform.localPosition;}, (p) => {
            iconTransform.localPosition = p;}, iconPos, animDelay).SetEase(Ease.Linear);

        t1.Pause();
        t2.Pause();

        icon.AnimationSequence.Append(t1);
        icon.AnimationSequence.Append(t2);
        icon.AnimationSequence.AppendInterval(delay);

        icon.AnimationSequence.Play();
    }

    /// <summary>
    /// Kills without completing or rewinding, so the sprite stays wherever the loop left it.
    /// </summary>
    public void StopAnimation(Sequence upDownSequence)
    {
        if (upDownSequence != null)
            upDownSequence.Kill(false);
    }
}
