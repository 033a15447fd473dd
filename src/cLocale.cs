using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Locale keys (KEY_OK ...) to text of the player's language, from Resources/Localization/&lt;code&gt;.json,
/// a JSON object of key and text. NGUI's Localization reads the same table. A key with no text
/// reads as the key itself. userLanguage is the server's language key ("lang_english"), used to
/// pick texts from the server's multi-lingual dictionaries.
/// </summary>
public class cLocale : Singleton<cLocale>
{
	public enum LanguageType
	{
		ENGLISH = 0,
		CHINESE_S = 1
	}

	private const string LOCALIZATION_FOLDER = "Localization";

	private Dictionary<string, string> localizedStrings;
	private LanguageType language = LanguageType.ENGLISH;

	protected cLocale()
	{
	}

	public LanguageType Language
	{
		get { return language; }
	}

	public string userLanguage
	{
		get { return language == LanguageType.CHINESE_S ? kServer.SERVER_KEY_CHINESE : kServer.SERVER_KEY_ENGLISH; }
	}

	/// <summary>
	/// At launch: the language chosen earlier, else the device's.
	/// </summary>
	public void Initialize()
	{
		string savedLanguage = Singleton<cPlayerPrefs>.Instance.UserLanguage;
		if (!string.IsNullOrEmpty(savedLanguage))
		{
			language = ToLanguageType(savedLanguage);
		}
		else
		{
			language = (Application.systemLanguage == SystemLanguage.Chinese) ? LanguageType.CHINESE_S : LanguageType.ENGLISH;
		}
		LoadStrings();
	}

	/// <summary>
	/// Takes a file code ("en", "zh") or a server key ("lang_english", "lang_chinese"); the choice is
	/// kept in the player prefs.
	/// </summary>
	public void SetLanguage(string languageName)
	{
		SetLanguage(ToLanguageType(languageName));
	}

	public void SetLanguage(LanguageType languageType)
	{
		language = languageType;
		Singleton<cPlayerPrefs>.Instance.UserLanguage = FileCode(language);
		Singleton<cPlayerPrefs>.Instance.SavePrefs();
		LoadStrings();
	}

	public string GetString(string key)
	{
		if (key == null)
			return string.Empty;

		string text;
		if (Strings.TryGetValue(key, out text))
			return text;

		return key;
	}

	/// <summary>
	/// The text with each placeholder (FMT_NUMBER ...) replaced by its value.
	/// </summary>
	public string GetStringWithFormat(string key, Dictionary<string, string> formatValues)
	{
		string text = GetString(key);
		if (formatValues != null)
		{
			foreach (KeyValuePair<string, string> pair in formatValues)
			{
				text = text.Replace(pair.Key, pair.Value ?? string.Empty);
			}
		}
		return text;
	}

	public void SetLabelString(string key, UILabel label)
	{
		if (label != null)
			label.text = GetString(key);
	}

	public void SetLabelString(string key, Text label)
	{
		if (label != null)
			label.text = GetString(key);
	}

	/// <summary>
	/// The text of the player's language from a server multi-lingual dictionary, else defaultText.
	/// </summary>
	public string GetLocalizedDynamicString(Dictionary<string, object> multiLingualText, string defaultText)
	{
		string text = GenericHelper.GetString(userLanguage, multiLingualText);
		if (string.IsNullOrEmpty(text))
			return defaultText;

		return text;
	}

	/// <summary>
	/// Shows the image of the key in the player's language (gLocaleImages), or the not-found image.
	/// </summary>
	public void SetLocalTexture(string key, UITexture texture, bool makePixelPerfect)
	{
		if (texture == null)
			return;

		string textureName;
		if (!gLocaleImages.textureNames.TryGetValue(key + (int)language, out textureName))
		{
			gLocaleImages.textureNames.TryGetValue(gLocaleImages.KEY_IMG_NOT_FOUND, out textureName);
		}
		texture.mainTexture = Resources.Load<Texture>(textureName);
		if (makePixelPerfect)
		{
			texture.MakePixelPerfect();
		}
	}

	private Dictionary<string, string> Strings
	{
		get
		{
			if (localizedStrings == null)
			{
				LoadStrings();
			}
			return localizedStrings;
		}
	}

	private void LoadStrings()
	{
		localizedStrings = ReadStrings(FileCode(language));
		if (localizedStrings.Count == 0 && language != LanguageType.ENGLISH)
		{
			localizedStrings = ReadStrings(FileCode(LanguageType.ENGLISH));
		}
		Localization.dictionary = new Dictionary<string, string>(localizedStrings);
	}

	private Dictionary<string, string> ReadStrings(string fileCode)
	{
		string path = Path.Combine(Engine.ResourcesPath, LOCALIZATION_FOLDER, fileCode + ".json");
		if (!File.Exists(path))
		{
			Debug.LogWarning("cLocale: no localization file " + path);
			return new Dictionary<string, string>();
		}
		return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
	}

	private static LanguageType ToLanguageType(string languageName)
	{
		if (languageName == "zh" || languageName == kServer.SERVER_KEY_CHINESE || languageName == LanguageType.CHINESE_S.ToString())
			return LanguageType.CHINESE_S;

		return LanguageType.ENGLISH;
	}

	private static string FileCode(LanguageType languageType)
	{
		return languageType == LanguageType.CHINESE_S ? "zh" : "en";
	}
}
