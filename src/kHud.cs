using DG.Tweening;
using UnityEngine;

/// <summary>
/// HUD general constants
/// </summary>
public class kHud
{
    /// <summary>
    /// The HUD position animation duration.
    /// </summary>
    public const float HUD_POSITION_ANIM_DURATION_DEFAULT = 0.8f;

    /// <summary>
    /// The HUD position animation delay.
    /// </summary>
    public const float HUD_POSITION_ANIM_DELAY_DEFAULT = 0;

    /// <summary>
    /// The HUD position animation duration.
    /// </summary>
    public const float HUD_POSITION_ANIM_DURATION = 1.7f;

    /// <summary>
    /// The HUD position animation delay.
    /// </summary>
    public const float HUD_POSITION_ANIM_DELAY = 1.5f;

    /// <summary>
    /// The HUD position animation scale.
    /// </summary>
    public const float HUD_POSITION_ANIM_SCALE = 5;

    /// <summary>
    /// The HUD position animation name.
    /// </summary>
    public const string HUD_POSITION_ANIM_NAME = "HUD_POSITION_ANIM";

    /// <summary>
    /// The HUD alpha animation start value
    /// </summary>
    public const float HUD_ALPHA_ANIM_START_VAL = 0.5f;

    /// <summary>
    /// The HUD alpha animation end value
    /// </summary>
    public const float HUD_ALPHA_ANIM_END_VAL = 1;

    /// <summary>
    /// This is static and writable rather than const, so any code can change it at runtime.
    /// </summary>
    public static Vector3 HUD_HERO_DEFAULT_POS = new Vector3(-2.6f, -57.97f, 0f);

    /// <summary>
    /// The constant used to define main priority queue for icons inside UI
    /// </summary>
    public const string SPECIAL_HUD_ICON_PRIORITY_QUEUE = "SPECIAL_HUD_ICON_PRIORITY_QUEUE";

    /// <summary>
    /// The specia hud icon summon
    /// </summary>
    public const string ICON_TYPE_SUMMON = "ICON_TYPE_SUMMON";

    /// <summary>
    /// The constant used to represent icon type free summon
    /// </summary>
    public const string ICON_TYPE_FREE_SUMMON = "ICON_TYPE_FREE_SUMMON";

    /// <summary>
    /// The constant used to represent icon type item pack
    /// </summary>
    public const string ICON_TYPE_ITEM_PACK = "ICON_TYPE_ITEM_PACK";

    /// <summary>
    /// The constant used to represent icon type gem sale
    /// </summary>
    public const string ICON_TYPE_GEM_SALE = "ICON_TYPE_GEM_SALE";

    /// <summary>
    /// The constant used to define main priority queue for banners outside UI
    /// </summary>
    public const string MARKET_BANNER_PRIORITY_QUEUE = "MARKET_BANNER_PRIORITY_QUEUE";
}
