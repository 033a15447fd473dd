/*
 * Component on the LevelUp prefab holding the dialog's widgets. cLevelUpView fetches it after
 * instantiating the prefab, then fills or resizes the widgets.
 */
using UnityEngine;

public class rLevelUp : MonoBehaviour {
	
	public UITexture title;
	public UILabel lblCongrats;
	public UILabel lblCongrats2;
	public UILabel lblLevelCount;
	public UILabel lblGems;
	public UILabel lblGemCount;
	public UILabel lblEnergy;
	public UILabel lblStamina;
	public UILabel lblSpend;
	public UILabel lblGained;
	public UILabel lblAdvice;
	public UILabel lblUnlocked;
	public UIScrollView unlockedItemsScroll;
	public UISprite imgBackground;
	public UISprite paperBackground;
	public GameObject dividerLine;
	public GameObject unlockedCount;
	public GameObject dragScrollArea;
    /// <summary>
    /// Hidden on open and shown by EnableBlocker, which eScaleComplete calls.
    /// </summary>
    public GameObject blocker;
    public Transform bgGlowTransform;
	public UIButton closeBtn;
}
