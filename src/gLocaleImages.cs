/*
 * Maps image localisation keys to texture names. Apart from the not-found entry, each key is a
 * base constant followed by the decimal digits of a cLocale.LanguageType value. A lookup therefore
 * has to build the same concatenation, base key plus (int)language. If LanguageType.ENGLISH has
 * integer value n, the summoned image's key is KEY_IMG_SUMMONED immediately followed by the digits
 * of n. Only English and simplified Chinese entries exist, so any other language finds no entry
 * under its composed key.
 */
using System.Collections.Generic;

/**
*	Presentation Aggregate Root.
*	Place to access localization gLocaleImages.
**/
public static class gLocaleImages
{
    /// <summary>
    /// This is the only key stored without a language suffix.
    /// </summary>
    public const string KEY_IMG_NOT_FOUND = "KEY_IMG_NOT_FOUND";
    public const string KEY_IMG_LEVELUP_TITLE = "KEY_IMG_LEVELUP_TITLE";
    public const string KEY_IMG_NO_HEROES_AVAILABLE = "KEY_IMG_NO_HEROES_AVAILABLE";
    public const string KEY_IMG_SUMMONED = "KEY_IMG_SUMMONED";
    public const string KEY_IMG_BATTLE_WON = "KEY_IMG_BATTLE_WON";
    public const string KEY_IMG_BATTLE_LOSS = "KEY_IMG_BATTLE_LOSS";
    public const string KEY_IMG_BALFOUR = "KEY_IMG_BALFOUR";
    public const string KEY_IMG_MISTRA = "KEY_IMG_MISTRA";
    public const string KEY_IMG_ZIROS = "KEY_IMG_ZIROS";
    public const string KEY_IMG_GAME_NAME = "KEY_IMG_GAME_NAME";
    
    /// <summary>
    /// The collection initializer calls Add for each pair. Two pairs that produce the same string
    /// would throw during static initialisation, and every use of gLocaleImages would then fail
    /// with a TypeInitializationException.
    /// </summary>
    public static readonly Dictionary<string, string> textureNames = new Dictionary<string, string> {
		{ KEY_IMG_NOT_FOUND, "LANG_IMG_NOT_FOUND" },
        { KEY_IMG_LEVELUP_TITLE+(int)cLocale.LanguageType.ENGLISH, "LANG_ENGLISH_IMG_LEVELUP_TITLE" },
        { KEY_IMG_LEVELUP_TITLE+(int)cLocale.LanguageType.CHINESE_S, "LANG_CHINESE_IMG_LEVELUP_TITLE" },
        { KEY_IMG_NO_HEROES_AVAILABLE+(int)cLocale.LanguageType.ENGLISH, "LANG_ENGLISH_IMG_NO_HEROES_AVAILABLE" },
        { KEY_IMG_NO_HEROES_AVAILABLE+(int)cLocale.LanguageType.CHINESE_S, "LANG_CHINESE_IMG_NO_HEROES_AVAILABLE" },
        { KEY_IMG_SUMMONED+(int)cLocale.LanguageType.CHINESE_S, "LANG_CHINESE_IMG_SUMMONED" },
        { KEY_IMG_SUMMONED+(int)cLocale.LanguageType.ENGLISH, "LANG_ENGLISH_IMG_SUMMONED" },
        { KEY_IMG_BATTLE_WON+(int)cLocale.LanguageType.CHINESE_S, "LANG_CHINESE_IMG_TITLE_WON" },
        { KEY_IMG_BATTLE_WON+(int)cLocale.LanguageType.ENGLISH, "LANG_ENGLISH_IMG_TITLE_WON" },
        { KEY_IMG_BATTLE_LOSS+(int)cLocale.LanguageType.CHINESE_S, "LANG_CHINESE_IMG_TITLE_LOSS" },
        { KEY_IMG_BATTLE_LOSS+(int)cLocale.LanguageType.ENGLISH, "LANG_ENGLISH_IMG_TITLE_LOSS" },
        { KEY_IMG_BALFOUR+(int)cLocale.LanguageType.CHINESE_S, "LANG_CHINESE_BALFOUR" },
        { KEY_IMG_BALFOUR+(int)cLocale.LanguageType.ENGLISH, "LANG_ENGLISH_BALFOUR" },
        { KEY_IMG_MISTRA+(int)cLocale.LanguageType.CHINESE_S, "LANG_CHINESE_MISTRA" },
        { KEY_IMG_MISTRA+(int)cLocale.LanguageType.ENGLISH, "LANG_ENGLISH_MISTRA" },
        { KEY_IMG_ZIROS+(int)cLocale.LanguageType.CHINESE_S, "LANG_CHINESE_ZIROS" },
        { KEY_IMG_ZIROS+(int)cLocale.LanguageType.ENGLISH, "LANG_ENGLISH_ZIROS" },
        { KEY_IMG_GAME_NAME+(int)cLocale.LanguageType.CHINESE_S, "LANG_CHINESE_GAME_NAME" },
        { KEY_IMG_GAME_NAME+(int)cLocale.LanguageType.ENGLISH, "LANG_ENGLISH_GAME_NAME" }
    };
    	
}
