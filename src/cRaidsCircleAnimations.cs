/*
 * Plays the medallion scanning animation with DOTween sequences and audio cues, using the objects
 * held in rRaidsRefs, which is looked up in the scene when it is unset. StartCircularAnimation
 * switches the gates and large gem to their ON objects, spreads the gems, spins the inner golden
 * circle in a long loop and fades the glows in. StopCircularAnimation kills that spin and swings
 * the circle back to zero. It then locks the gems, which restores the OFF objects, and calls the
 * view's opponent animation. Outside tutorial mode it also starts a coroutine that re-enables
 * scanning after 1.5 seconds and starts an endless inner-glow pulse. Close removes the dialog
 * listener and stops that coroutine but leaves the tweens running.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class cRaidsCircleAnimations : Singleton<cRaidsCircleAnimations>
{
    #region Variables
    //Scripts refererence
    public rRaidsCircleAnimations rRaidsRefs;

    Coroutine circleAnimationCorroutine;
    bool isCircleCoroutineRunning;


    Sequence medallionSuquence;
    Sequence innerBlueGlowSequence;
    #endregion

    #region Circular Animation
    public void StartCircularAnimation()
    {

        // While scanning, any dialog push hides the spark particles; Close removes this listener
        // again.
        cViewStack.onDialogPush.AddListener(DisableParticleEffect);
        // The music drops to 0.4 volume over 0.5 seconds during the scan; StopCircularAnimation
        // fades it back to 1.
        Singleton<cAudioUtilities>.Instance.FadeBgmToVolumeIfEnabled(0.4f, 0.5f);
        Singleton<cAudioUtilities>.Instance.PlaySfxStoneGrind();
        Singleton<cAudioUtilities>.Instance.PlaySfxWheelLock();
        if (rRaidsRefs == null)
        {
            rRaidsRefs = FindObjectOfType<rRaidsCircleAnimations>();
        }
        rRaidsRefs.gatesOFF.SetActive(false);
        rRaidsRefs.gatesON.SetActive(true);
        rRaidsRefs.largeGemOFF.SetActive(false);
        rRaidsRefs.largeGemON.SetActive(true);

        RotateMedallion();
        UnlockMedallion();
        rRaidsRefs.scan.enabled = false;
        rRaidsRefs.searching.enabled = true;
        // Within this class only FindNextMatchCoroutine turns the button back on, and that
        // coroutine never runs in tutorial mode.
        rRaidsRefs.scanBtn.enabled = false;
        
        DOTween.Sequence().Insert(0, DOTween.ToAlpha(() => rRaidsRefs.blueGlow.color, x => rRaidsRefs.blueGlow.color = x, 1f, 0.3f)).Play();
        // Stops the endless inner-glow pulse left from an earlier scan, without completing it,
        // before fading the glow back to full alpha.
        innerBlueGlowSequence.Kill(false);
        DOTween.Sequence().Insert(0, DOTween.ToAlpha(() => rRaidsRefs.innerblueGlow.color, x => rRaidsRefs.innerblueGlow.color = x, 1f, 0.3f)).Play();

        if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            rRaidsRefs.searching.text = Singleton<cLocale>.Instance.GetString("KEY_SEARCHING_FOR_ENEMY");
            rRaidsRefs.matchFound.text = Singleton<cLocale>.Instance.GetString("KEY_ENEMY_FOUND");
        }
    }

    public void RotateMedallion()
    {
        rRaidsRefs.sparkEffect.SetActive(true);
        medallionSuquence = DOTween.Sequence();
        // The circle takes 1 second with cubic ease-in to reach -50 degrees, then runs 50 linear
        // 2-second loops, about 101 seconds in all, unless StopCircularAnimation kills it first.
        medallionSuquence.Append(rRaidsRefs.innerGoldenCircle.transform.DORotate(new Vector3(0, 0, -50), 1, RotateMode.FastBeyond360).SetEase(Ease.InCubic)).Append(rRaidsRefs.innerGoldenCircle.transform.DORotate(new Vector3(0, 0, -320), 2f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(50)).Play();
        // This sequence is not stored, so StopCircularAnimation cannot kill it; the 5-second gem
        // shake starts after a 1-second delay.
        DOTween.Sequence().AppendInterval(1.0f).Append(rRaidsRefs.leftLargeGem.transform.DOShakeRotation(5, new Vector3(0, 0, 90), 30, 10)).Join(rRaidsRefs.rightLargeGem.transform.DOShakeRotation(5, new Vector3(0, 0, 90), 30, 10)).Play();
    }

    public void UnlockMedallion()
    {
        // Moves the right gem from -136.1 to -119 and the left from -370.33 to -385.31, spreading
        // them by about 17 and 15 units; LockMedallion moves them back.
        DOTween.Sequence().Append(rRaidsRefs.rightLargeGem.transform.DOLocalMoveX(-119f, 0.4f).SetEase(Ease.OutBack)).Join(rRaidsRefs.leftLargeGem.transform.DOLocalMoveX(-385.31f, 0.4f).SetEase(Ease.OutBack)).Play();
    }

    public void LockMedallion()
    {
        DOTween.Sequence().Append(rRaidsRefs.rightLargeGem.transform.DOLocalMoveX(-136.1f, 0.3f).SetEase(Ease.OutBack)).Join(rRaidsRefs.leftLargeGem.transform.DOLocalMoveX(-370.33f, 0.3f).SetEase(Ease.OutBack)).AppendCallback(DiableLockAndGates).Play();
    }

    void DisableSparkEffect()
    {
        rRaidsRefs.sparkEffect.SetActive(false);
        // The spark transforms are reset to their starting positions so the next scan begins from
        // the same spot.
        rRaidsRefs.sparkLeft.localPosition = new Vector3(-1.45f, -0.14f, 0);
        rRaidsRefs.sparkRight.localPosition = new Vector3(-2.1f, -0.14f, 0);
    }

    public void StopCircularAnimation()
    {
        Singleton<cAudioUtilities>.Instance.FadeBgmToVolumeIfEnabled(1f, 0.5f);
        Singleton<cAudioUtilities>.Instance.StopSfxStoneGrind();
        Singleton<cAudioUtilities>.Instance.PlaySfxWheelLock();
        Singleton<cAudioUtilities>.Instance.PlaySfxSearchComplete();
        if (rRaidsRefs == null)
        {
            rRaidsRefs = FindObjectOfType<rRaidsCircleAnimations>();
        }
        medallionSuquence.Kill(false);
        // Snaps the circle to -320 degrees so the elastic swing back to 0 always starts from the
        // same angle.
        rRaidsRefs.innerGoldenCircle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -320));
        
        medallionSuquence = DOTween.Sequence();
        // Hides the sparks, then takes 1.5 seconds to swing back to 0 and locks the gems, and 0.1
        // seconds later runs the view's opponent animation. LockMedallion starts its own tween, so
        // that wait overlaps the lock.
        medallionSuquence.AppendCallback(DisableSparkEffect).Append(rRaidsRefs.innerGoldenCircle.transform.DORotate(new Vector3(0, 0, 0), 1.5f, RotateMode.FastBeyond360).SetEase(Ease.OutElastic)).AppendCallback(LockMedallion).AppendInterval(0.1f).AppendCallback(Singleton<cRaidsView>.Instance.OpponentAmination).Play();
        rRaidsRefs.searching.enabled = false;
        rRaidsRefs.matchFound.enabled = true;
        if (!Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            // The flag lets Close stop this coroutine; it is not cleared when the coroutine
            // finishes on its own.
            circleAnimationCorroutine = StartCoroutine(FindNextMatchCoroutine());
            isCircleCoroutineRunning = true;
        }
        
        // The outer glow settles at 0.7 alpha, below the 1 it was faded to when the scan began.
        DOTween.Sequence().Insert(0, DOTween.ToAlpha(() => rRaidsRefs.blueGlow.color, x => rRaidsRefs.blueGlow.color = x, .7f, 0.3f)).Play();
    }
    IEnumerator FindNextMatchCoroutine()
    {

        yield return new WaitForSeconds(1.5f);
        rRaidsRefs.scan.enabled = true;
        rRaidsRefs.matchFound.enabled = false;

        rRaidsRefs.scanBtn.enabled = true;
        // Pulses the scan label to 1.17 scale and back, taking 0.15 seconds each way.
        DOTween.Sequence().Append(rRaidsRefs.scan.gameObject.transform.DOScale(new Vector3(1.17f, 1.17f, 1.17f), 0.15f).SetEase(Ease.Linear)).Append(rRaidsRefs.scan.gameObject.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.Linear)).Play();
        InnerGlowFadeInOut();
    }

    void InnerGlowFadeInOut()
    {
        // Fades the glow to 0.3 alpha over 1.5 seconds and back, then calls itself, so it repeats
        // every 3 seconds until StartCircularAnimation kills the latest sequence.
        innerBlueGlowSequence = DOTween.Sequence().Append(DOTween.ToAlpha(() => rRaidsRefs.innerblueGlow.color, x => rRaidsRefs.innerblueGlow.color = x, .3f, 1.5f).SetLoops(2, LoopType.Yoyo)).AppendCallback(InnerGlowFadeInOut).Play();
    }

    void DiableLockAndGates()
    {
        rRaidsRefs.gatesOFF.SetActive(true);
        rRaidsRefs.gatesON.SetActive(false);
        rRaidsRefs.largeGemOFF.SetActive(true);
        rRaidsRefs.largeGemON.SetActive(false);
    }
    #endregion

    #region Close

    void DisableParticleEffect()
    {
        rRaidsRefs.sparkEffect.SetActive(false);
    }

    public void Close()
    {
        Singleton<cAudioUtilities>.Instance.StopSfxStoneGrind();
        cViewStack.onDialogPush.RemoveListener(DisableParticleEffect);
        if (isCircleCoroutineRunning)
        {
            StopCoroutine(circleAnimationCorroutine);
            isCircleCoroutineRunning = false;
        }
    }

    #endregion

}
