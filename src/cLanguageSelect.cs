using UnityEngine;

/// <summary>
/// The Languages tab of the settings view: English or Chinese. Switching sets the locale and
/// localizes the HUD and the open settings view again, so their labels change at once.
/// </summary>
public class cLanguageSelect : Singleton<cLanguageSelect>
{
	private rSettings settingsRef;

	protected cLanguageSelect()
	{
	}

	public void Open(rSettings settingsRef)
	{
		this.settingsRef = settingsRef;
		LocalizeAllLabels();
	}

	public void SwitchToEnglish()
	{
		SwitchLanguage(cLocale.LanguageType.ENGLISH);
	}

	public void SwitchToChinese()
	{
		SwitchLanguage(cLocale.LanguageType.CHINESE_S);
	}

	/// <summary>
	/// The locale keeps the choice in the prefs.
	/// </summary>
	private void SwitchLanguage(cLocale.LanguageType language)
	{
		if (language == Singleton<cLocale>.Instance.Language)
		{
			return;
		}
		Singleton<cLocale>.Instance.SetLanguage(language);
		Singleton<cHUD>.Instance.SetLocalizeStrings();
		Singleton<cHUD>.Instance.RefreshHudLabels();

		if (settingsRef != null)
		{
			Singleton<cSettingsView>.Instance.LocalizeAllLabels();
			Singleton<cGeneralSettings>.Instance.LocalizeAllLabels();
			LocalizeAllLabels();
		}
	}

	private void LocalizeAllLabels()
	{
		if (settingsRef == null)
		{
			return;
		}
		Singleton<cLocale>.Instance.SetLabelString("KEY_SELECT_LANGUAGE", settingsRef.selectLanguageLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ENGLISH", settingsRef.englishButtonLabel);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CHINESE", settingsRef.chineseButtonLabel);
	}
}
