/*
 * Makes six turn-indicator sprites pulse forever by animating their alpha back and forth. Start
 * launches one endless coroutine per sprite. Each loop reads its FadeState to choose the fade-out
 * or fade-in target and duration, waits for ChangeTo to finish that leg, then flips the state so
 * the next leg runs the other way. The sprites run independently, so differing durations put them
 * out of phase. Targets, durations and starting states are public fields on the component.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class cTurnIndicator : MonoBehaviour
{
    /// <summary>
    /// ChangeTo reads and writes each sprite's color, so all six must be assigned.
    /// </summary>
    public UISprite coinStroke;
    public UISprite coinStrokeGlow;
    public UISprite electricity;
    public UISprite electricityGlow;
    public UISprite dragonGlow;
    public UISprite dragonEyes;
    
    /// <summary>
    /// Sets the starting direction per sprite. It is rewritten after every leg, so at any moment it
    /// names the leg that runs next.
    /// </summary>
    public FadeState coinStrokeFadeState;
    public FadeState coinStrokeGlowFadeState;
    public FadeState electricityFadeState;
    public FadeState electricityGlowFadeState;
    public FadeState dragonGlowFadeState;
    public FadeState dragonEyesFadeState;

    /// <summary>
    /// Alpha reached at the end of each fade-out leg.
    /// </summary>
    public float coinStrokeFadeOutValue;
    public float coinStrokeGlowFadeOutValue;
    public float electricityFadeOutValue;
    public float electricityGlowFadeOutValue;
    public float dragonGlowFadeOutValue;
    public float dragonEyesFadeOutValue;
    
    /// <summary>
    /// Seconds per leg; ChangeTo divides by this every frame.
    /// </summary>
    public float coinStrokeFadeOutDuration;
    public float coinStrokeGlowFadeOutDuration;
    public float electricityFadeOutDuration;
    public float electricityGlowFadeOutDuration;
    public float dragonGlowFadeOutDuration;
    public float dragonEyesFadeOutDuration;
    
    public float coinStrokeFadeInValue;
    public float coinStrokeGlowFadeInValue;
    public float electricityFadeInValue;
    public float electricityGlowFadeInValue;
    public float dragonGlowFadeInValue;
    public float dragonEyesFadeInValue;
    
    public float coinStrokeFadeInDuration;
    public float coinStrokeGlowFadeInDuration;
    public float electricityFadeInDuration;
    public float electricityGlowFadeInDuration;
    public float dragonGlowFadeInDuration;
    public float dragonEyesFadeInDuration;

    void Start ()
    {        
        StartCoroutine(FadeCoinStroke());
        StartCoroutine(FadeCoinStrokeGlow());
        StartCoroutine(FadeElectricity());
        StartCoroutine(FadeElectricityGlow());
        StartCoroutine(FadeDragonGlow());
        StartCoroutine(FadeDragonEyes());                
    }
    
    /// <summary>
    /// A FadeOut state runs the fade-out leg and switches to FadeIn; any other state runs the
    /// fade-in leg and switches to FadeOut. Yielding the nested coroutine holds this loop until the
    /// leg ends, so legs never overlap for one sprite.
    /// </summary>
    IEnumerator FadeCoinStroke() {
        while(true)
        {
            if(coinStrokeFadeState == FadeState.FadeOut)
            {
                yield return StartCoroutine(ChangeTo(coinStroke, coinStrokeFadeOutValue, coinStrokeFadeOutDuration));
                coinStrokeFadeState = FadeState.FadeIn;
            }
            else
            {
                yield return StartCoroutine(ChangeTo(coinStroke, coinStrokeFadeInValue, coinStrokeFadeInDuration));
                coinStrokeFadeState = FadeState.FadeOut;

            }
        }
    }
    
    IEnumerator FadeCoinStrokeGlow() {
        while(true)
        {
            if(coinStrokeGlowFadeState == FadeState.FadeOut)
            {
                yield return StartCoroutine(ChangeTo(coinStrokeGlow, coinStrokeGlowFadeOutValue, coinStrokeGlowFadeOutDuration));
                coinStrokeGlowFadeState = FadeState.FadeIn;
            }
            else
            {
                yield return StartCoroutine(ChangeTo(coinStrokeGlow, coinStrokeGlowFadeInValue, coinStrokeGlowFadeInDuration));
                coinStrokeGlowFadeState = FadeState.FadeOut;

            }
        }
    }
    
    IEnumerator FadeElectricity() {
        while(true)
        {
            if(electricityFadeState == FadeState.FadeOut)
            {
                yield return StartCoroutine(ChangeTo(electricity, electricityFadeOutValue, electricityFadeOutDuration));
                electricityFadeState = FadeState.FadeIn;
            }
            else
            {
                yield return StartCoroutine(ChangeTo(electricity, electricityFadeInValue, electricityFadeInDuration));
                electricityFadeState = FadeState.FadeOut;

            }
        }
    }
    
    IEnumerator FadeElectricityGlow() {
        while(true)
        {
            if(electricityGlowFadeState == FadeState.FadeOut)
            {
                yield return StartCoroutine(ChangeTo(electricityGlow, electricityGlowFadeOutValue, electricityGlowFadeOutDuration));
                electricityGlowFadeState = FadeState.FadeIn;
            }
            else
            {
                yield return StartCoroutine(ChangeTo(electricityGlow, electricityGlowFadeInValue, electricityGlowFadeInDuration));
                electricityGlowFadeState = FadeState.FadeOut;

            }
        }
    }
    
    IEnumerator FadeDragonGlow() {
        while(true)
        {
            if(dragonGlowFadeState == FadeState.FadeOut)
            {
                yield return StartCoroutine(ChangeTo(dragonGlow, dragonGlowFadeOutValue, dragonGlowFadeOutDuration));
                dragonGlowFadeState = FadeState.FadeIn;
            }
            else
            {
                yield return StartCoroutine(ChangeTo(dragonGlow, dragonGlowFadeInValue, dragonGlowFadeInDuration));
                dragonGlowFadeState = FadeState.FadeOut;

            }
        }
    }
    
    IEnumerator FadeDragonEyes() {
        while(true)
        {
            if(dragonEyesFadeState == FadeState.FadeOut)
            {
                yield return StartCoroutine(ChangeTo(dragonEyes, dragonEyesFadeOutValue, dragonEyesFadeOutDuration));
                dragonEyesFadeState = FadeState.FadeIn;
            }
            else
            {
                yield return StartCoroutine(ChangeTo(dragonEyes, dragonEyesFadeInValue, dragonEyesFadeInDuration));
                dragonEyesFadeState = FadeState.FadeOut;

            }
        }
    }

    /// <summary>
    /// Lerps from the sprite's current alpha, so the first leg starts from whatever alpha the
    /// sprite already has. t grows by deltaTime/duration per frame: a 0.5 second leg at 60 frames
    /// per second adds about 0.033 each frame and takes about 30 frames.
    /// </summary>
    IEnumerator ChangeTo(UISprite image, float targetValue, float duration) {
        float initialValue = image.color.a;
        // Only alpha changes; the RGB values come from this copy of the struct, taken once.
        Color color = image.color;
        float t = 0;
        while(t < 1) {
            color.a = Mathf.Lerp(initialValue, targetValue, t);
            image.color = color;
            yield return null;
            // With duration 0 the float division gives infinity, so the loop ends after one frame
            // and the sprite jumps to the target.
            t += Time.deltaTime / duration;
        }
        
        // The last loop pass used a t below 1, so this sets the exact target.
        color.a = targetValue;
        image.color = color;
    }
}
