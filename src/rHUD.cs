/*
 * Holds Unity-serialized references to HUD objects, grouped by area: the more menu, left-side
 * stats, iso editing tools, hero portrait, summons, sales, item pack, feedback and event icon.
 * Start hides the three iso editing panels: scaler, offset and pivot. DisableNextFrame deactivates
 * a given object after waiting two end-of-frame points in a coroutine, and does nothing while the
 * tutorial is active. DisableMenuBlockerNextFrame is a shortcut that applies it to menuBlocker.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class rHUD : MonoBehaviour
{
    //MORE
	public GameObject isoTransitionFader;
	public Transform topLeftItems;
	public Transform bottomLeftItems;
	public Transform topRightItems;
	public Transform bottomRightItems;
    public Transform leftItems;
    public GameObject moreBtn;
    public UILabel moreBtnLabel;
    public UILabel skillBtnLabel;
    public UILabel settingsBtnLabel;
    public UILabel vaultBtnLabel;
    public UILabel equipmentBtnLabel;
    public UISprite moreBtnArrow;
    public UISprite claimChampionshipRewardIcon;
    public GameObject botomLeft;
    public GameObject moreBtnSubset;
    public GameObject leaderboardsBtn;
    public GameObject weChatBtn;
    public GameObject moreBtnNotification;
    public UILabel moreBtnNotificationLabel;
    public GameObject dominionBtn;
    public GameObject skillsBtn;
    public GameObject skillsNotification;
    public UILabel skillsNotificationLabel;
    public GameObject vaultNotification;
    public UILabel vaultNotificationLabel;
    public GameObject armoryBtn;
    public GameObject settingBtn;
    public GameObject vaultBtn;
    public GameObject hudContainer;
    public UILabel leagueSubCategoryLabel;
    public UITexture leagueBadgeImage;
    public UITexture leagueBadgeTextHolder;

    public UILabel menuBtnLabel;

    //LHS
    public GameObject menuBlocker;
	public GameObject camera;
	public UILabel coins;
	public UILabel diamonds;
	public UILabel level;
    public UISprite levelFillBar;
	public UILabel energy;
    public UISprite energyFillBar;
    public UILabel stamina;
    public UISprite staminaFillBar;
    public UILabel honour;
    public UILabel playerNameLbl;
    public UILabel allianceNameLbl;
    public UISprite allianceImage;
    public GameObject AllianceSigilFrame;
    public UISprite noAllianceImage;
    public GameObject goalsNotification;
    public UILabel goalsNotificationCount;
    public GameObject goals;
    public GameObject newsNotification;
    public UILabel newsNotificationCount;
    public UILabel attackBtnLbl;
    public UILabel QuestsBtnLbl;
    public UILabel dominionLbl;
    public GameObject offerIcon;

    //ISO Tools
    public GameObject isoDlgPrePurchase;
	public GameObject isoDlgObjTapped;
	public UISprite menu;
	public UISprite attack;
	public UISprite job;
    public GameObject selectJobArrow;
    public GameObject jobPopup;
	public UILabel selectJoblLbl;
	public GameObject isoScaler;
	public UILabel isoObjectScale;
	public GameObject isoOffset;
	public UILabel xOffsetLbl;
	public UILabel yOffsetLbl;
	public GameObject isoPivot;
	public UILabel columnPivotLbl;
	public UILabel rowsPivotLbl;

    //Hero
    public UITexture heroImage;
    public UISprite noHeroImage;
    public Shader shader;
    public UITexture mask;

    //Free Summon
    public GameObject freeSummon;
    public GameObject freeSummonChest;
    public UILabel freeSummonChestLbl;

    //Gem Summon
    public GameObject summonTier;
    /// <summary>
    /// Array of summon chest objects, unlike the single freeSummonChest.
    /// </summary>
    public GameObject[] summonChest;
    public UISprite roundTimer;
    public UILabel summonChestLbl;
    public TweenColor summonTimerTweenColor;

    //Sales
    public GameObject salesIcon;
    public UITexture salesChest;
    public UISprite salesGlow;
    public UISprite salesTimerBackground;
    public UISprite salesMarketIcon;
    public UISprite salesBanner;
    public UILabel salesTimerLabel;
    public UILabel salesBannerLabel;

    //Item Pack
    public GameObject itemPackIcon;
    public UITexture itemPackImage;
    public UISprite itemPackTimerBackground;
    public UILabel itemPackTimerLabel;
    public UILabel itemPackBannerLabel;

	//user feedbacks
	public GameObject userFeedbackNotificationBubble;
	public UILabel userFeedbackNotificationCount;

	//Leader board events
	public GameObject eventIcon;
	public TweenAlpha eventIconTweenAlpha;
	public UITexture eventIconTexture;
    public UILabel eventTimer;
    public UILabel eventIconCompleteLbl;

    //Single battle block popup
    public TweenRotation menuButtonRotation;
    
    /// <summary>
    /// Protected, so code outside the class and its subclasses cannot build instances with new;
    /// Unity creates the component itself.
    /// </summary>
    protected rHUD()
    {

    }
    // Use this for initialization
    void Start()
    {
        // These panels start hidden whatever their state in the scene.
        NGUITools.SetActive(isoScaler, false);
        NGUITools.SetActive(isoOffset, false);
        NGUITools.SetActive(isoPivot, false);
    }
    
    /// <summary>
    /// Disables the menu blocker next frame.
    /// </summary>
    public void DisableMenuBlockerNextFrame()
    {
        // Subject to the tutorial check in DisableNextFrame, so the blocker stays active during
        // the tutorial.
        DisableNextFrame (menuBlocker);
    }
    
    /// <summary>
    /// In tutorial mode no coroutine starts and the object is left active.
    /// </summary>
    public void DisableNextFrame(GameObject go)
    {
        //Sometimes, calling DisableNextFrame (menuBlocker) can cause it to stay open forever, this is not
        //ideal in a tutorial as it blocks the tutorial guide and gesture
        if (!Singleton<cTutorialNew> .Instance.IsTutorialMode ())
        {
            // The coroutine runs on this component, so it stops if this GameObject is disabled or
            // destroyed before both frames pass, and then go is not hidden.
            StartCoroutine (DisableNextFrameCoroutine (go));
        }
    }
    
    private IEnumerator DisableNextFrameCoroutine(GameObject go)
    {
        // Two end-of-frame waits give other code two frames to finish with the object before it is
        // hidden.
        yield return new WaitForEndOfFrame ();
        yield return new WaitForEndOfFrame ();      // inventory sell, open vendor dialog, close the dialog, set the bg back to disable but it need another frame to update
        // Uses NGUITools.SetActive rather than setting the object's active flag directly.
        NGUITools.SetActive (go, false);
    }
}
