/*
 * Drives the visuals of the hero enhancement screen and leaves the enhancement data and rules to
 * the cEnhancePanel singleton, which it reads for the selected hero, the feeder list and the costs
 * and calls back at key points in the animation. Open instantiates the panel prefab and caches its
 * rEnhancePanel references; every other method works through that cached reference, so Open must
 * run first and Close ends the cycle. The expected flow is Open/Init, then
 * UpdateEnhancementViewAfterHeroSelection, then UpdateEnhancementViewAfterFeedersSelection, then
 * StartInitialEnhancementAnimation and StartPostEnhancementAnimation, then
 * PostEnhancementResultOpeningAnimation and UpdateViewAfterEnhancement. Looping idle pulses are
 * DOTween sequences tagged with string IDs, so they can be stopped and restarted by name without
 * stacking.
 */
using DG.Tweening;
using UnityEngine;

public class cEnhancePanelView : Singleton<cEnhancePanelView>
{    
    /// <summary>
    /// Component that holds every widget reference on the instantiated prefab; it is set in Open
    /// and cleared in Close, and Close uses it being null to tell whether a panel is open.
    /// </summary>
    private rEnhancePanel enhancePanelRef;
    private GameObject enhancePanel;

    static TweenCallback rb;
    
    //protected constructor, you can also use a private one
    protected cEnhancePanelView() { }

    /// <summary>
    /// Loads the "EnhancePanel" prefab from Resources and puts it under the HUD camera. Resetting
    /// localPosition and localScale after reparenting makes it sit at the camera's origin at unit
    /// scale whatever the prefab's own transform was.
    /// </summary>
    public void Open()
    {        
        enhancePanel = Instantiate(Resources.Load("EnhancePanel")) as GameObject;
        enhancePanel.transform.parent = Singleton<cHUD>.Instance.hudRefs.camera.transform;
        enhancePanel.transform.localPosition = Vector3.zero;
        enhancePanel.transform.localScale = Vector3.one;
        enhancePanelRef = enhancePanel.GetComponent<rEnhancePanel>();
        
        // Sets the shared open flag before Init so the rest of the game sees the screen as open;
        // Close clears it again.
        Singleton<cEnhancePanel>.Instance.IsEnhanceScreenOpen = true;
        
        Init();
    }
    
    /// <summary>
    /// Puts the panel in its "no hero selected" state: placeholder hero and feeder images, prompt
    /// texts, a random tip, disabled buttons and the idle pulse on the hero card.
    /// </summary>
    public void Init()
    {
        UpdateResourceLabels();
        
        NGUITools.SetActive(enhancePanelRef.defaultHeroImage.gameObject, true);
        foreach (GameObject feederImageHolder in enhancePanelRef.feederThumbnailList)
        {
            rFeederThumbnail rFeederThumbnailRef = feederImageHolder.GetComponent<rFeederThumbnail>();
            NGUITools.SetActive(rFeederThumbnailRef.feederDefaultImage.gameObject, true);
        }
        
        Singleton<cLocale>.Instance.SetLabelString("KEY_SELECT_HERO_TO_ENHANCE", enhancePanelRef.selectHeroInfoLabel);
        Singleton<cLocale>.Instance.SetLabelString("KEY_ENHANCE", enhancePanelRef.enhanceButtonLabel);     
        // Random.Range with int bounds excludes the upper bound, so i runs from 0 to Length-1;
        // with 5 tips any of indexes 0..4 can be picked.
        int i = UnityEngine.Random.Range(0, gLocale.KEY_ENHANCEMENT_TIP.Length);
        string keyTip = gLocale.KEY_ENHANCEMENT_TIP[i];
        Singleton<cLocale>.Instance.SetLabelString(keyTip, enhancePanelRef.guidanceLabel);

        // The feeder button stays off until a hero is chosen;
        // UpdateEnhancementViewAfterHeroSelection turns it back on.
        enhancePanelRef.feederButton.enabled = false;
        DisableEnhanceButton();
        
        // Does nothing if a tween with this ID already exists, so calling Init again does not
        // stack a second pulse.
        AnimateScaleUpScaleDown(enhancePanelRef.heroToBeEnhancedCard, "HERO_TO_BE_ENHANCED_ANIMATION");   
    }
    
    /// <summary>
    /// Copies the player's current gold and gem totals into the labels; call it again after any
    /// spend to refresh them.
    /// </summary>
    public void UpdateResourceLabels()
    {
        enhancePanelRef.goldLabel.text = Singleton<cData>.Instance.PlayerData.Gold.ToString();
        enhancePanelRef.gemLabel.text = Singleton<cData>.Instance.PlayerData.Gems.ToString();
    }

    /// <summary>
    /// Fills the hero card from cEnhancePanel.PreEnhancementHero and resets the feeder slots, so
    /// any feeders shown before are cleared when the hero changes. The idle focus then moves from
    /// the hero card to the feeder area.
    /// </summary>
    public void UpdateEnhancementViewAfterHeroSelection()
    {
        // Stops the hero-card and enhance-button pulses, leaving their scale where it was, because
        // a hero is now chosen and feeders are the next step.
        KillAnimation("HERO_TO_BE_ENHANCED_ANIMATION");
        KillAnimation("ENHANCE_BUTTON_ANIMATION");

        foreach (GameObject feederImageHolder in enhancePanelRef.feederThumbnailList)
        {
            rFeederThumbnail rFeederThumbnailRef = feederImageHolder.GetComponent<rFeederThumbnail>();
            NGUITools.SetActive(rFeederThumbnailRef.feederDefaultImage.gameObject, true);
            NGUITools.SetActive(rFeederThumbnailRef.feederImage.gameObject, false);
            NGUITools.SetActive(rFeederThumbnailRef.feederMask.gameObject, false);               
        }
        
        NGUITools.SetActive(enhancePanelRef.rarityBackground.gameObject, true);
        NGUITools.SetActive(enhancePanelRef.defaultHeroImage.gameObject, false);
        NGUITools.SetActive(enhancePanelRef.championTypeSlot.gameObject, false);
        NGUITools.SetActive(enhancePanelRef.enhanceDetailsBackground.gameObject, true);
        
        // Champion heroes also show a type slot tinted by grade; for any other hero the slot stays
        // hidden from the step above.
        if(Singleton<cEnhancePanel>.Instance.PreEnhancementHero.IsChampion)
        {
            NGUITools.SetActive(enhancePanelRef.championTypeSlot.gameObject, true);
            enhancePanelRef.championTypeLabel.text = Singleton<cEnhancePanel>.Instance.PreEnhancementHero.GetChampionName();
            // Grade is 1-based while GLOW_COLORS is 0-based, so grade 1 uses entry 0 and grade 3
            // uses entry 2; Grade must fall between 1 and the array length.
            enhancePanelRef.championTypeSlotBackground.color = kAltarOfHeroes.GLOW_COLORS[Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Grade-1];
        }
        
        enhancePanelRef.rarityBackground.color = kAltarOfHeroes.GLOW_COLORS[Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Grade-1];
        
        enhancePanelRef.heroNameLabel.text = Singleton<cEnhancePanel>.Instance.PreEnhancementHero.GetModifiedHeroName();
        enhancePanelRef.heroAttackLabel.text = Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Attack.ToString();
        enhancePanelRef.heroDefenseLabel.text = Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Defense.ToString();
        enhancePanelRef.heroImage.mainTexture = Singleton<cEnhancePanel>.Instance.PreEnhancementHero.GetImageNameAccToEvolution();
        // Order is 1-based in the same way: order 2 picks ORDER_ICONS[1].
        enhancePanelRef.heroOrderIcon.spriteName = kHero.ORDER_ICONS[Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Order-1];
        // Hides the four star slots first so a hero with fewer stars than the previous one shows
        // no leftovers. Evolution 3, for example, then shows stars 0, 1 and 2 and leaves star 3
        // hidden; Evolution must not exceed the star list length.
        for(int i = 0; i < 4; i ++)
        {
            NGUITools.SetActive(enhancePanelRef.heroEvolutionStarList[i].gameObject, false);
        }
        for(int i = 0; i < Singleton<cEnhancePanel>.Instance.PreEnhancementHero.Evolution; i ++)
        {
            NGUITools.SetActive(enhancePanelRef.heroEvolutionStarList[i].gameObject, true);
        }
        
        enhancePanelRef.enhanceButton.transform.localPosition = new Vector3(1f, -178f, 0);
        
        // At this point the feeder list has normally just been reset, so the cost shown is
        // BaseCost rather than EnhancementCost.
        enhancePanelRef.cardCountLabel.text = Singleton<cLocale>.Instance.GetString("KEY_CARDS") + ": " + Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count.ToString();
        enhancePanelRef.enhanceCostLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST")+ ": ";
        enhancePanelRef.enhanceCostValueLabel.text = Singleton<cEnhancePanel>.Instance.BaseCost.ToString();
        enhancePanelRef.costPerFeederLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST_PER_FEEDER") + ": ";
        enhancePanelRef.costPerFeederValueLabel.text = Singleton<cEnhancePanel>.Instance.CostPerFeeder.ToString();
                
        AnimateFeedersScaleUpScaleDown("ENHANCEMENT_FEEDER_ANIMATION");
        
        // Feeders can be picked from now on, but the enhance button stays disabled until at least
        // one is chosen.
        enhancePanelRef.feederButton.enabled = true;
        DisableEnhanceButton();
    } 
    
    /// <summary>
    /// Redraws the feeder slots from cEnhancePanel.EnhancementFeederList: it resets every slot,
    /// then fills the first N slots in list order, so a feeder removed from the list also
    /// disappears from the screen.
    /// </summary>
    public void UpdateEnhancementViewAfterFeedersSelection()
    {        
        foreach (GameObject feederImageHolder in enhancePanelRef.feederThumbnailList)
        {
            rFeederThumbnail rFeederThumbnailRef = feederImageHolder.GetComponent<rFeederThumbnail>();
            NGUITools.SetActive(rFeederThumbnailRef.feederDefaultImage.gameObject, true);
            NGUITools.SetActive(rFeederThumbnailRef.feederImage.gameObject, false);
            NGUITools.SetActive(rFeederThumbnailRef.feederMask.gameObject, false);   
        }
        int i = 0;
        // The list index picks the slot, so the feeder count must not exceed the number of
        // thumbnails.
        foreach (mHero hero in Singleton<cEnhancePanel>.Instance.EnhancementFeederList)
        {
            GameObject feederImageHolder = enhancePanelRef.feederThumbnailList[i];
            rFeederThumbnail rFeederThumbnailRef = feederImageHolder.GetComponent<rFeederThumbnail>();
            
            NGUITools.SetActive(rFeederThumbnailRef.feederDefaultImage.gameObject, false);
            NGUITools.SetActive(rFeederThumbnailRef.feederImage.gameObject, true);
            NGUITools.SetActive(rFeederThumbnailRef.feederMask.gameObject, true);               
            rFeederThumbnailRef.feederImage.mainTexture = hero.GetImageNameAccToEvolution();
            Vector2 imageOffsets = hero.GetImageOffsetsAccToEvolution();
            // Masks the hero texture with the slot's mask sprite using the hero's
            // evolution-specific offsets, then shifts the image against the mask by a scaled share
            // of those offsets.
            GenericHelper.MaskTexture(rFeederThumbnailRef.feederImage, rFeederThumbnailRef.feederMask, imageOffsets, enhancePanelRef.shader);
            // Worked example: an offset of (-49, -42) puts the image at roughly mask x + 28.16 and
            // mask y + 24.14, while z is taken from the mask's world position.
            rFeederThumbnailRef.feederImage.transform.localPosition = new Vector3(rFeederThumbnailRef.feederMask.transform.localPosition.x - (imageOffsets.x/1.74f), rFeederThumbnailRef.feederMask.transform.localPosition.y -(imageOffsets.y/1.74f), rFeederThumbnailRef.feederMask.transform.position.z);
            i++;
        }
        
        // With at least one feeder the attention pulse moves from the feeder area to the enhance
        // button and the full EnhancementCost is shown. With none the button is disabled, the
        // feeder pulse restarts and BaseCost is shown again.
        if (Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count > 0)
        {            
            EnableEnhanceButton();
            KillAnimation("ENHANCEMENT_FEEDER_ANIMATION");
            AnimateScaleUpScaleDown(enhancePanelRef.enhanceButton.GetComponent<UISprite>(), "ENHANCE_BUTTON_ANIMATION");   
            NGUITools.SetActive(enhancePanelRef.cardCountLabel.gameObject, true);
            
            enhancePanelRef.cardCountLabel.text = Singleton<cLocale>.Instance.GetString("KEY_CARDS") + ": " + Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count.ToString();
            enhancePanelRef.enhanceCostLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST")+ ": ";
            enhancePanelRef.enhanceCostValueLabel.text = Singleton<cEnhancePanel>.Instance.EnhancementCost.ToString();
            enhancePanelRef.costPerFeederLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST_PER_FEEDER") + ": ";
            enhancePanelRef.costPerFeederValueLabel.text = Singleton<cEnhancePanel>.Instance.CostPerFeeder.ToString();
        }
        else
        {            
            DisableEnhanceButton();
            AnimateFeedersScaleUpScaleDown("ENHANCEMENT_FEEDER_ANIMATION");
            
            enhancePanelRef.cardCountLabel.text = Singleton<cLocale>.Instance.GetString("KEY_CARDS") + ": " + Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count.ToString();
            enhancePanelRef.enhanceCostLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST")+ ": ";
            enhancePanelRef.enhanceCostValueLabel.text = Singleton<cEnhancePanel>.Instance.BaseCost.ToString();
            enhancePanelRef.costPerFeederLabel.text = Singleton<cLocale>.Instance.GetString("KEY_COST_PER_FEEDER") + ": ";
            enhancePanelRef.costPerFeederValueLabel.text = Singleton<cEnhancePanel>.Instance.CostPerFeeder.ToString();
        }
        
        
    }    
    
    /// <summary>
    /// Plays the first half of the enhancement: it locks the buttons, primes the glow layers at
    /// alpha 0 and builds a single sequence. Timeline: 0–1.0 s hero card grows to 1.1 while the
    /// info widgets fade out and the dark and glow layers fade in; 1.0–1.25 s hero glow rises and
    /// the glow layer settles at 0.6; 1.25–1.5 s hero image fades; at 1.5 s cEnhancePanel is told
    /// it finished and gets vaultFlag back unchanged.
    /// </summary>
    public void StartInitialEnhancementAnimation(int vaultFlag)
    {
        Singleton<cAudioUtilities>.Instance.FadeBgmToVolumeIfEnabled(0.5f, 0.2f);
        Singleton<cAudioUtilities>.Instance.PlaySfxEnhanceStep1();
        KillAnimation("ENHANCE_BUTTON_ANIMATION");
        EnableAllButton(false);
        // Alpha starts at 0 so the Join tweens below fade these layers in instead of jumping in.
        enhancePanelRef.darkLayer.alpha = 0f;
        enhancePanelRef.glowLayer.alpha = 0f;

        NGUITools.SetActive(enhancePanelRef.animationItemsContainer.gameObject, true);
        enhancePanelRef.heroGlow.alpha = 0f;
        enhancePanelRef.heroBangGlow.alpha = 0f;
        NGUITools.SetActive(enhancePanelRef.heroGlow.gameObject, true);
        NGUITools.SetActive(enhancePanelRef.heroBangGlow.gameObject, true);

        // Only slots that hold a feeder get a glow primed at alpha 0; GlowFeederCards later fades
        // in the same range.
        for (int i=0; i < Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count; i++ )
        {
            GameObject feederImageHolder = enhancePanelRef.feederThumbnailList[i];
            rFeederThumbnail feederThumbnailRef = feederImageHolder.GetComponent<rFeederThumbnail>();
            feederThumbnailRef.feederGlow.alpha = 0f;
            NGUITools.SetActive(feederThumbnailRef.feederGlow.gameObject, true);
        }

        Sequence beginEnhancementSequence = DOTween.Sequence();
        beginEnhancementSequence
        .Append(enhancePanelRef.heroToBeEnhancedCard.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 1.0f).SetEase(Ease.OutSine))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.hideableItemsContainer.color, x => enhancePanelRef.hideableItemsContainer.color = x, 0.0f, 1.0f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.heroNameLabel.color, x => enhancePanelRef.heroNameLabel.color = x, 0.0f, 1.0f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.heroOrderIconHolder.color, x => enhancePanelRef.heroOrderIconHolder.color = x, 0.0f, 1.0f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.heroAttackDefenseValueHolder.color, x => enhancePanelRef.heroAttackDefenseValueHolder.color = x, 0.0f, 1.0f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.championSlotHolder.color, x => enhancePanelRef.championSlotHolder.color = x, 0.0f, 1.0f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.championTypeSlot.color, x => enhancePanelRef.championTypeSlot.color = x, 0.0f, 1.0f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.heroInfoButtonHolder.color, x => enhancePanelRef.heroInfoButtonHolder.color = x, 0.0f, 1.0f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.darkLayer.color, x => enhancePanelRef.darkLayer.color = x, 1.0f, 1.0f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.glowLayer.color, x => enhancePanelRef.glowLayer.color = x, 1.0f, 1.0f))
        .InsertCallback(0f, FadeOutExtraFeederCards)
        .Append(DOTween.ToAlpha(() => enhancePanelRef.heroGlow.color, x => enhancePanelRef.heroGlow.color = x, 1.0f, 0.25f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.glowLayer.color, x => enhancePanelRef.glowLayer.color = x, 0.6f, 0.25f))
        .InsertCallback(1.0f, GlowFeederCards)
        .Append(DOTween.ToAlpha(() => enhancePanelRef.heroImage.color, x => enhancePanelRef.heroImage.color = x, 0.0f, 0.25f))
        .AppendCallback(() =>
        {
            Singleton<cEnhancePanel>.Instance.InitialEnhancementAnimationComplete(vaultFlag);
        });

        beginEnhancementSequence.Play();
    }

    /// <summary>
    /// Fades each occupied feeder slot's glow to full over 0.25 s; each slot gets its own sequence,
    /// so all of them run in parallel.
    /// </summary>
    public void GlowFeederCards()
    {
        for (int i = 0; i < Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count; i++)
        {
            GameObject feederImageHolder = enhancePanelRef.feederThumbnailList[i];
            rFeederThumbnail feederThumbnailRef = feederImageHolder.GetComponent<rFeederThumbnail>();
            Sequence sequence = DOTween.Sequence();
            sequence
            .Append(DOTween.ToAlpha(() => feederThumbnailRef.feederGlow.color, x => feederThumbnailRef.feederGlow.color = x, 1.0f, 0.25f));
            sequence.Play();
        }
    }

    /// <summary>
    /// Fades out the slots after the last feeder, e.g. slots 3–9 when 3 feeders are chosen, and
    /// fades the altar header. The loop is fixed at 10, so the thumbnail list needs at least 10
    /// entries.
    /// </summary>
    public void FadeOutExtraFeederCards()
    {
        for (int i = Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count; i < 10; i++)
        {
            GameObject feederImageHolder = enhancePanelRef.feederThumbnailList[i];
            UISprite feederThumbnailImage = feederImageHolder.GetComponent<UISprite>();
            Sequence sequence = DOTween.Sequence();
            sequence
            .Append(DOTween.ToAlpha(() => feederThumbnailImage.color, x => feederThumbnailImage.color = x, 0.0f, 1.0f));
            sequence.Play();
        }

        Singleton<cEnhancePanel>.Instance.FadeAltarHeader(true);
    }
    
    /// <summary>
    /// Both callbacks sit at time 0, so cEnhancePanel starts loading the result screen while the
    /// feeder cards start to fall.
    /// </summary>
    public void StartPostEnhancementAnimation()
    {        
        Sequence sequence = DOTween.Sequence();
        sequence
        .AppendCallback(LoadEnhancementResultScreen)
        .InsertCallback(0, FeederFallingAnimation);        
        sequence.Play();
    }

    /// <summary>
    /// Drops each chosen feeder card into the hero card, one after another. Feeder i waits i × 0.35
    /// s, swooshes, moves over 0.25 s, triggers the HeroFed pulse and fades over 0.25 s. With 3
    /// feeders the last one starts at 0.70 s and is gone at 1.20 s.
    /// </summary>
    public void FeederFallingAnimation()
    {
        for(int i = 0; i < Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count; i++ )
        {
            Sequence sequence = DOTween.Sequence();
            // The falling target is read from a marker object's local position, so the cards need
            // to share its parent space to land on it.
            Vector3 feederCardFallingDestination = enhancePanelRef.feederCardFallingDestination.transform.localPosition;
            float delay = i * 0.35f;
            UISprite feederCard = enhancePanelRef.feederThumbnailList[i].GetComponent<UISprite>();
            sequence
            .AppendInterval(delay)
            .AppendCallback(Singleton<cAudioUtilities>.Instance.PlaySfxCardSwoosh)
            .Append(enhancePanelRef.feederThumbnailList[i].transform.DOLocalMove(feederCardFallingDestination, 0.25f, false).SetEase(Ease.InExpo))
            .AppendCallback(HeroFed)
            .Append(DOTween.ToAlpha(() => feederCard.color, x => feederCard.color = x, 0.0f, 0.25f));
            
            // Only the last feeder's sequence carries the finale, so the hero's final grow comes
            // after every card has fallen. Continuing the 3-feeder example: scale-up and move
            // 1.20–1.70 s, punch to 1.95 s, then the result screen is revealed while the card
            // fades over 0.5 s. With an empty feeder list no sequence is built at all, so
            // UnHideEnhancementResultScreen is not reached from here.
            if (i == Singleton<cEnhancePanel>.Instance.EnhancementFeederList.Count - 1)
            {
                sequence
                .AppendCallback(Singleton<cAudioUtilities>.Instance.PlaySfxEnhanceStep2)
                .Append(enhancePanelRef.heroToBeEnhancedCard.transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), 0.5f).SetEase(Ease.InExpo))
                .Join(enhancePanelRef.heroToBeEnhancedCard.transform.DOLocalMove(new Vector3(0f, 14.7f, 0f), 0.5f, false).SetEase(Ease.InExpo))
                .Append(enhancePanelRef.heroToBeEnhancedCard.transform.DOPunchPosition(new Vector3(15f, 15f, 0f), 0.25f, 50,1f,false));
                
                sequence
                .AppendCallback(UnHideEnhancementResultScreen)
                .Append(DOTween.ToAlpha(() => enhancePanelRef.heroToBeEnhancedCard.color, x => enhancePanelRef.heroToBeEnhancedCard.color = x, 0.0f, 0.5f));
            }
            // Recyclable sequences let DOTween reuse their instances after they finish, since each
            // enhancement creates one per feeder.
            sequence.SetRecyclable(true);
            sequence.Play();
        }
    }

    /// <summary>
    /// Fades the dark and glow overlays from the first half back to zero over 1 s; the Joins attach
    /// to the callback at time 0, so all three start together.
    /// </summary>
    public void PostEnhancementResultOpeningAnimation()
    {
        Sequence sequence = DOTween.Sequence();
        sequence
        .AppendCallback(() =>
        {
            Singleton<cEnhancePanel>.Instance.FadeAltarHeader(false);
        })
        .Join(DOTween.ToAlpha(() => enhancePanelRef.darkLayer.color, x => enhancePanelRef.darkLayer.color = x, 0.0f, 1.0f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.glowLayer.color, x => enhancePanelRef.glowLayer.color = x, 0.0f, 1.0f));
        sequence.Play();
    }

    /// <summary>
    /// Plays a 0.45 s "bang" each time a feeder lands: the card swells to 1.15 and back, and the
    /// bang glow and glow layer flash. It ends at scale 1.1 and glow 0.6, the same levels the
    /// opening sequence left, so repeated calls during the fall join up without a jump.
    /// </summary>
    public void HeroFed()
    {
        Sequence sequence = DOTween.Sequence();
        sequence
        .Append(enhancePanelRef.heroToBeEnhancedCard.transform.DOScale(new Vector3(1.15f, 1.15f, 1.15f), 0.15f).SetEase(Ease.OutSine))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.heroBangGlow.color, x => enhancePanelRef.heroBangGlow.color = x, 1f, 0.15f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.glowLayer.color, x => enhancePanelRef.glowLayer.color = x, 1f, 0.15f))
        .Append(enhancePanelRef.heroToBeEnhancedCard.transform.DOScale(new Vector3(1f, 1f, 1f), 0.15f).SetEase(Ease.OutSine))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.heroBangGlow.color, x => enhancePanelRef.heroBangGlow.color = x, 0f, 0.15f))
        .Join(DOTween.ToAlpha(() => enhancePanelRef.glowLayer.color, x => enhancePanelRef.glowLayer.color = x, 0.6f, 0.15f))
        .Append(enhancePanelRef.heroToBeEnhancedCard.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.15f).SetEase(Ease.OutSine));
        sequence.SetRecyclable(true);
        sequence.Play();
    }

    
    private void LoadEnhancementResultScreen()
    {
        Singleton<cEnhancePanel>.Instance.LoadEnhancementResultScreen();
    }

    /// <summary>
    /// Runs from the finale of the last feeder's sequence: it changes the music level, plays the
    /// result sound, unlocks the buttons and has cEnhancePanel show the result screen.
    /// </summary>
    private void UnHideEnhancementResultScreen()
    {
        Singleton<cAudioUtilities>.Instance.FadeBgmToVolumeIfEnabled(0.2f, 0.2f);
        Singleton<cAudioUtilities>.Instance.PlaySfxEnhancement();
        EnableAllButton(true);
        Singleton<cEnhancePanel>.Instance.UnhideEnhancementResultScreen();
    }
    
    /// <summary>
    /// Sets the hero and feeder buttons together, and routes the enhance button through
    /// Enable/DisableEnhanceButton so its font and colour match its state.
    /// </summary>
    public void EnableAllButton(bool state)
    {
        enhancePanelRef.heroButton.isEnabled = state;
        enhancePanelRef.feederButton.isEnabled = state;
        
        if (state)
        {
            EnableEnhanceButton();
        }
        else
        {
            DisableEnhanceButton();
        }
    }
    
    /// <summary>
    /// Returns the panel to its "pick a hero" look after an enhancement: the hero details are
    /// hidden, the feeder slots are emptied, the idle pulse restarts and both feeder and enhance
    /// buttons are off.
    /// </summary>
    public void UpdateViewAfterEnhancement()
    {
        NGUITools.SetActive(enhancePanelRef.defaultHeroImage.gameObject, true);
        NGUITools.SetActive(enhancePanelRef.heroImage.gameObject, false);
        NGUITools.SetActive(enhancePanelRef.heroNameLabel.gameObject, false);
        NGUITools.SetActive(enhancePanelRef.heroAttackDefenseValueHolder.gameObject, false);
        NGUITools.SetActive(enhancePanelRef.championTypeSlot.gameObject, false);
        NGUITools.SetActive(enhancePanelRef.championSlotHolder.gameObject, false);
        
        foreach (GameObject feederImageHolder in enhancePanelRef.feederThumbnailList)
        {
            rFeederThumbnail rFeederThumbnailRef = feederImageHolder.GetComponent<rFeederThumbnail>();
            NGUITools.SetActive(rFeederThumbnailRef.feederDefaultImage.gameObject, true);
            NGUITools.SetActive(rFeederThumbnailRef.feederImage.gameObject, false);
            NGUITools.SetActive(rFeederThumbnailRef.feederMask.gameObject, false);               
        }
        AnimateScaleUpScaleDown(enhancePanelRef.heroToBeEnhancedCard, "HERO_TO_BE_ENHANCED_ANIMATION");
        enhancePanelRef.feederButton.enabled = false;
        enhancePanelRef.enhanceButton.isEnabled = false;
    }
    
    /// <summary>
    /// Masks only the first feeder slot with fixed offsets of (-49, -42) and moves the image by
    /// half of each plus 2; x, for example, becomes x + 24.5 + 2 = x + 26.5.
    /// </summary>
    public void ApplyShader()
    {
        float width = -49;
        float height = -42;
        GameObject feederImageHolder = enhancePanelRef.feederThumbnailList[0];
        rFeederThumbnail rFeederThumbnailRef = feederImageHolder.GetComponent<rFeederThumbnail>();
        GenericHelper.MaskTexture(rFeederThumbnailRef.feederImage, rFeederThumbnailRef.feederMask, new Vector2(width, height), enhancePanelRef.shader);
        rFeederThumbnailRef.feederImage.transform.localPosition = new Vector3(rFeederThumbnailRef.feederImage.transform.localPosition.x - (width/2f)+2f, rFeederThumbnailRef.feederImage.transform.localPosition.y -(height/2f)+2f, rFeederThumbnailRef.feederImage.transform.position.z);
    }
    
    /// <summary>
    /// Safe to call again: once enhancePanelRef is null the body is skipped. The instance is
    /// destroyed through the cached component's gameObject, which is the same object held in
    /// enhancePanel.
    /// </summary>
    public void Close()
    {
        if (enhancePanelRef != null)
        {
            Singleton<cEnhancePanel>.Instance.IsEnhanceScreenOpen = false;
            enhancePanel = null;
            MonoBehaviour.Destroy(enhancePanelRef.gameObject);
            enhancePanelRef = null;
        }
    }
    
    /// <summary>
    /// Starts an endless pulse on the given sprite: 1.02, 0.97 and back to 1.0 over 1.5 s, then a 3
    /// s pause, so one cycle lasts 4.5 s. The ID lookup keeps one pulse per ID, and KillAnimation
    /// with the same ID stops it.
    /// </summary>
    public void AnimateScaleUpScaleDown(UISprite sprite, string tweenID)
    {
        var tweens = DOTween.TweensById((object) tweenID);// Find tween(s) by their ID
        if (tweens == null) { // No tweens with the given ID exist, create the tween and set the ID
            Sequence sequence = DOTween.Sequence();
            sequence
            .Append(sprite.transform.DOScale(new Vector3(1.02f, 1.02f, 1.02f), 0.5f).SetEase(Ease.OutSine))
            .Append(sprite.transform.DOScale(new Vector3(0.97f, 0.97f, 0.97f), 0.5f).SetEase(Ease.OutSine))
            .Append(sprite.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.5f).SetEase(Ease.OutSine))
            .AppendInterval(3.0f);
            // -1 loops forever; the pulse runs until it is killed by ID.
            sequence.SetLoops(-1);
            sequence.SetRecyclable(true);
            sequence.Play();
            // The ID is assigned right after Play in the same call, so a later TweensById lookup
            // for this ID finds the sequence.
            sequence.id = tweenID;
        }
    }
    
     /// <summary>
     /// Same 4.5 s pulse and single-instance rule as AnimateScaleUpScaleDown, applied to the whole
     /// feeder container instead of one sprite.
     /// </summary>
     public void AnimateFeedersScaleUpScaleDown(string tweenID)
    {
        var tweens = DOTween.TweensById((object) tweenID);// Find tween(s) by their ID
        if (tweens == null) { // No tweens with the given ID exist, create the tween and set the ID
            Sequence sequence = DOTween.Sequence();
            sequence
            .Append(enhancePanelRef.feederCardsContainer.transform.DOScale(new Vector3(1.02f, 1.02f, 1.02f), 0.5f).SetEase(Ease.OutSine))
            .Append(enhancePanelRef.feederCardsContainer.transform.DOScale(new Vector3(0.97f, 0.97f, 0.97f), 0.5f).SetEase(Ease.OutSine))
            .Append(enhancePanelRef.feederCardsContainer.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.5f).SetEase(Ease.OutSine))
            .AppendInterval(3.0f);
            sequence.SetLoops(-1);
            sequence.SetRecyclable(true);
            sequence.Play();
            sequence.id = tweenID;
        }
    }

    /// <summary>
    /// Greys the enhance button: it turns off input, swaps to the font loaded from
    /// "Fonts/RefFontWithoutStroke" and sets the label to a grey with all three channels at 77/255.
    /// </summary>
    public void DisableEnhanceButton()
    {        
        enhancePanelRef.enhanceButton.isEnabled = false;
        enhancePanelRef.enhanceButtonLabel.bitmapFont = Resources.Load<UIFont>("Fonts/RefFontWithoutStroke");
        enhancePanelRef.enhanceButtonLabel.color = new Color(77f / 255f, 
                                                            77f / 255f, 
                                                            77f / 255f);
    }

    /// <summary>
    /// The counterpart of DisableEnhanceButton: it turns input on, loads "Fonts/RefFont" and sets a
    /// light label colour.
    /// </summary>
    public void EnableEnhanceButton()
    {        
        enhancePanelRef.enhanceButton.isEnabled = true;
        enhancePanelRef.enhanceButtonLabel.bitmapFont = Resources.Load<UIFont>("Fonts/RefFont");
        enhancePanelRef.enhanceButtonLabel.color = new Color(244f / 255f, 
                                                             236f / 255f, 
                                                             199f / 255f);
    }
    
    /// <summary>
    /// PauseAll and PlayAll act on every DOTween tween in the game, not only this panel's.
    /// </summary>
    public void PauseAnimation()
    {
        DG.Tweening.DOTween.PauseAll();
    }

    public void PlayAnimation()
    {
        DG.Tweening.DOTween.PlayAll();
    }
    
    /// <summary>
    /// complete is false, so the tween stops where it is rather than jumping to its end; a pulse
    /// killed mid-cycle can leave a scale such as 1.02.
    /// </summary>
    public void KillAnimation(string tweenID)
    {
        DOTween.Kill(tweenID, false);
    }
}
