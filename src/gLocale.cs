/**
*	Presentation Aggregate Root.
*	Place to access the locale keys shared by the hero panels.
**/
public static class gLocale
{
    public const string KEY_COMMON = "KEY_COMMON";
    public const string KEY_UNCOMMON = "KEY_UNCOMMON";
    public const string KEY_RARE = "KEY_RARE";
    public const string KEY_MAX = "KEY_MAX";
    public const string KEY_PURE = "KEY_PURE";
    public const string KEY_TIPS = "KEY_TIPS";
    public const string KEY_SELECT_FEEDERS = "KEY_SELECT_FEEDERS";
    public const string KEY_ENHANCEMENT_TIP_1 = "KEY_ENHANCEMENT_TIP_1";
    public const string KEY_ENHANCEMENT_TIP_2 = "KEY_ENHANCEMENT_TIP_2";
    public const string KEY_EVOLUTION_TIP_1 = "KEY_EVOLUTION_TIP_1";
    public const string KEY_EVOLUTION_TIP_2 = "KEY_EVOLUTION_TIP_2";

    /// <summary>
    /// One of these is picked at random as the tip of the panel.
    /// </summary>
    public static readonly string[] KEY_ENHANCEMENT_TIP = { KEY_ENHANCEMENT_TIP_1, KEY_ENHANCEMENT_TIP_2 };
    public static readonly string[] KEY_EVOLUTION_TIP = { KEY_EVOLUTION_TIP_1, KEY_EVOLUTION_TIP_2 };
}
