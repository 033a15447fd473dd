/*
 * Builds and tears down the hero selector dialog. Open instantiates the screen prefab, registers
 * it on the view stack, stores the dialog type and calls Init, which sets the title and starts the
 * coroutine that fills the scroll view. The card helpers place one prefab per slot on a
 * four-column grid and fill it from a hero. Close stops that coroutine, pops the view and destroys
 * the screen.
 */
using UnityEngine;
using DG.Tweening;

public partial class cHeroSelectorScreenView : Singleton<cHeroSelectorScreenView> {

	#region Variables
	/// <summary>
	/// Component on the instantiated screen; the title label, scroll view and fade container all
	/// come from it, so it must be set before Init runs.
	/// </summary>
	public rHeroSelectorScreen heroSelectorRef;
	/// <summary>
	/// Prefab cache filled lazily by CachedHeroCellObject; Close clears it, so the next open
	/// reloads it.
	/// </summary>
	private Object heroCellObject;
	private Object defaultHeroCellObject;
	private GameObject heroSelector;
	/// <summary>
	/// Dialog type passed to Open; SetTitle compares it against the champion-assignment type.
	/// </summary>
	private string selectorType;

	/// <summary>
	/// Handle kept so Close can stop the population coroutine if it is still running.
	/// </summary>
	private Coroutine populateHeroesCoroutine;
	#endregion

    #region Constructors
	    protected cHeroSelectorScreenView () {
		    // Empty Constructor
	    }
    #endregion

	#region Methods
	    public void Open ( string dialogType ) {
		    // The prefab is loaded by name from a Resources folder on each open; only the card
		    // prefabs are cached.
		    heroSelector = Instantiate ( Resources.Load ( "HeroSelectorScreen" ) ) as GameObject;
		    // The view stack gets cHeroSelectorScreen's Close as the callback tied to this dialog
		    // view.
		    Singleton < cViewStack >.Instance.PushView ( heroSelector, Singleton < cHeroSelectorScreen >.Instance.Close, ViewScreen.Dialog );
		    // Parenting to the HUD camera and then zeroing position and resetting scale keeps the
		    // dialog centred and unscaled relative to that camera.
		    heroSelector.transform.parent = Singleton < cHUD >.Instance.hudRefs.camera.transform;
		    heroSelector.transform.localPosition = Vector3.zero;
		    heroSelector.transform.localScale = Vector3.one;
		    heroSelectorRef = heroSelector.GetComponent < rHeroSelectorScreen > ();
		    // Stored before Init because SetTitle reads selectorType.
		    selectorType = dialogType;
		    Init ();
	    }

	    // Initialize Data
	    public void Init () {
		    SetTitle ();
            // PopulateHeroesScrollView is defined elsewhere in this partial class; its handle is
            // kept for Close.
            populateHeroesCoroutine = StartCoroutine ( PopulateHeroesScrollView () );
	    }

	    // Set Labels for Selected Language
	    private void SetTitle () {
		    if ( selectorType.Equals ( "HERO_SELECTOR_FOR_CHAMPION_ASSIGNMENT" ) ) {
			    string stringKey = null;
			    // For champion assignment the title depends on the chosen champion slot: Paladin,
			    // ArcaneMage and Cleric each map to their own assign key.
			    switch ( Singleton < cHeroSelectorScreen >.Instance.ChampionType ) { 
				    case ( int ) ChampionType.Paladin :
					    stringKey = "KEY_ASSIGN_LEADER";
					    break;
                    case ( int ) ChampionType.ArcaneMage:
					    stringKey = "KEY_ASSIGN_LEFT_HAND";
					    break;
                    case ( int ) ChampionType.Cleric:
					    stringKey = "KEY_ASSIGN_RIGHT_HAND";
					    break;
			    }

			    Singleton < cLocale >.Instance.SetLabelString ( stringKey, heroSelectorRef.titleLabel );
		    }
		    else {
			    Singleton < cLocale >.Instance.SetLabelString ( "KEY_SELECT_HERO", heroSelectorRef.titleLabel );
		    }
	    }

	    // Load the Default Hero Image
	    private void LoadDefaultHeroCard ( int initialCellPositionX, int initialCellPositionY, int cellHeight, int cardCount ) {
		    // Grid placement from the running card index: four cards per row, 205 units apart. For
		    // cardCount 5, column 1 and row 1, so x is initialCellPositionX + 205 and y is
		    // initialCellPositionY - cellHeight.
		    int cellPosition = cardCount % 4;
		    int row = cardCount / 4;
		    float cellPositionY = initialCellPositionY - row * cellHeight;
		    GameObject defaultHeroCell = Instantiate ( CachedDefaultHeroCellObject () ) as GameObject;
		    defaultHeroCell.transform.parent = heroSelectorRef.scrollView.gameObject.transform;
		    defaultHeroCell.transform.localPosition = new Vector3 ( initialCellPositionX + cellPosition * 205, cellPositionY, 0 );
		    defaultHeroCell.transform.localScale = Vector3.one;
	    }

	    // Load the Card Data
	    private void LoadHeroCard ( rViewHeroesRarityCell viewHeroesRarityCell, mHero hero, int initialCellPositionX, int initialCellPositionY,
		    int cellPositionY, int cellHeight, int cardNumber, int similarHeroCount, int cardCount ) {

		    int cellPosition = cardCount % 4;
		    int row = cardCount / 4;
		    // The cellPositionY argument is recomputed here from the card index, using the same
		    // grid rule as LoadDefaultHeroCard.
		    cellPositionY = initialCellPositionY - row * cellHeight;

		    GameObject heroCellView = Instantiate ( CachedHeroCellObject () ) as GameObject;
		    heroCellView.transform.parent = heroSelectorRef.scrollView.gameObject.transform;
		    heroCellView.transform.localPosition = new Vector3 ( initialCellPositionX + cellPosition * 205, cellPositionY, 0 );
		    heroCellView.transform.localScale = Vector3.one;
		    rHeroSelectorScreenCard heroSelectorCardRef = heroCellView.GetComponent < rHeroSelectorScreenCard > ();
		    // similarHeroCount becomes the card's count, which drives the "xN" badge.
		    FillHeroCardData ( heroSelectorCardRef, hero, similarHeroCount );
	    }
	
	    private void FillHeroCardData ( rHeroSelectorScreenCard heroSelectorCardRef, mHero hero, int cardCount ) {

		    if ( hero.IsChampion ) {
			    NGUITools.SetActive ( heroSelectorCardRef.championSlot.gameObject, true );
			    // Grade and Order are used as 1-based indexes into the colour and icon tables, so
			    // Grade 1 reads GLOW_COLORS[0].
			    heroSelectorCardRef.championSlotBackground.color = kAltarOfHeroes.GLOW_COLORS [ hero.Grade - 1 ];
			    heroSelectorCardRef.championTypeLabel.text = hero.GetChampionName ();
		    }
		    // The count badge appears only for stacks of two or more; a count of 3 shows "x3".
		    if ( cardCount > 1 ) {
			    NGUITools.SetActive ( heroSelectorCardRef.heroCountSlot.gameObject, true );
			    heroSelectorCardRef.countLabel.text = "x" + cardCount.ToString ();
		    }
		    heroSelectorCardRef.rarityBackground.color = kAltarOfHeroes.GLOW_COLORS [ hero.Grade - 1 ];
		    heroSelectorCardRef.orderIcon.spriteName = kHero.ORDER_ICONS [ hero.Order - 1 ];
		    heroSelectorCardRef.heroImage.mainTexture = hero.GetImageNameAccToEvolution ();
		    heroSelectorCardRef.heroAttack.text = hero.Attack.ToString ();
		    heroSelectorCardRef.heroDefense.text = hero.Defense.ToString ();
		    heroSelectorCardRef.hero = hero;
		    heroSelectorCardRef.selectorType = Singleton < cHeroSelectorScreen >.Instance.DialogType;

		    // The max tag appears only when the hero's level equals its max level.
		    if ( hero.Level == hero.GetMaxLevel () ) {
			    NGUITools.SetActive ( heroSelectorCardRef.maxEnhancedTag.gameObject, true );
			    Singleton < cLocale >.Instance.SetLabelString ( "KEY_MAX", heroSelectorCardRef.maxEnhancedLabel );
		    }

		    int evolution = hero.Evolution;

		    // Turns on the first Evolution stars; Evolution 3 activates stars 0, 1 and 2, so the
		    // star list needs at least that many entries.
		    for ( int iCount = 0; iCount < evolution; iCount++ ) {
			    NGUITools.SetActive ( heroSelectorCardRef.evolutionStarList [ iCount ].gameObject, true );
		    }
	    }

	    // Cache Hero Cell
	    public Object CachedHeroCellObject () {
		    if ( heroCellObject == null ) {
			    heroCellObject = Resources.Load ( "HeroSelectorScreenCard" );
		    }
		    return heroCellObject;
	    }

	    // Cache Default Hero Cell
	    public Object CachedDefaultHeroCellObject () {
		    if ( defaultHeroCellObject == null ) {
			    defaultHeroCellObject = Resources.Load ( "DefaultSelectorScreenCard" );
		    }
		    return defaultHeroCellObject;
	    }
		
	    public void FadeOutHeroSelectorScreen () {
		    Sequence mySequence = DOTween.Sequence ();
			
		    // Tweens the container colour's alpha to 0 over 0.4 seconds; the screen is not closed
		    // or destroyed here.
		    mySequence.Append ( DOTween.ToAlpha ( () => heroSelectorRef.heroSelectorScreenContainer.color, x => heroSelectorRef.heroSelectorScreenContainer.color = x, 0f, 0.4f ) );
		    mySequence.Play ();
	    }

	    // close
	    public void Close () {
		    // Stopping the coroutine first keeps it from running on after the screen it fills is
		    // destroyed.
		    if ( populateHeroesCoroutine != null ) {
			    StopCoroutine ( populateHeroesCoroutine );
			    populateHeroesCoroutine = null;
		    }
		    Singleton < cViewStack >.Instance.PopView ( heroSelector );
		    heroSelector = null;
		    Destroy ( heroSelectorRef.gameObject );
		    heroSelectorRef = null;
		    // Only the hero card prefab cache is dropped; the default card prefab stays cached.
		    heroCellObject = null;
		    GenericHelper.FreeMemory ( 0f );
	    }
	#endregion

}
