/*
 * A reference holder whose public fields point at the altar panel's labels, buttons, foreground
 * textures, sprites, scale tweens and GameObjects. cAltarMainPanelView obtains it with
 * GetComponent on the cached view in Open, drives everything through these fields, and destroys
 * its GameObject in Close.
 */
using UnityEngine;

public class rAltarMainPanel : Singleton<rAltarMainPanel>
{
	public UILabel titleLabel;

	public UILabel goldLabel;

	public UILabel gemsLabel;

	public UILabel assignButtonLabel;

	public UILabel enhanceButtonLabel;

	public UILabel evolveButtonLabel;

	public UILabel summonButtonLabel;

	public UILabel viewHeroesButtonLabel;

	public UITexture foreground1;

	public UITexture foreground2;

	public UITexture summonForeground1;

	public UITexture summonForeground2;

	public UIButton assignButton;

	public UIButton enhanceButton;

	public UIButton evolveButton;

	public UIButton summonButton;

	public UIButton closeButton;

	public UISprite headerContainer;

	public UISprite tabGlowLine;

	public UISprite viewHeroesButtonUpperGlow;

	public UISprite viewHeroesButtonCard1;

	public UISprite viewHeroesButtonCard2;

	public UISprite viewHeroesButtonCard3;

	public GameObject tutorialBlocker;

	public UILabel timer;

	public GameObject timerHolder;

	public GameObject greyChest;

	public GameObject animatedChest;

	public UILabel freeSummonLbl;

	/// <summary>
	/// Enabled by FreeSummonActivate and disabled by FreeSummonReset, so the chest only takes taps
	/// while a free summon is active.
	/// </summary>
	public BoxCollider freeSummonCollider;

	public TweenScale summonBtnTweenScale;

	public TweenScale freeSummonBtnTweenScale;

	public GameObject particleCamera;

	public GameObject blocker;

	protected rAltarMainPanel()
	{
	}
}
