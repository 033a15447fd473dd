/*
 * Inspector references for the whole settings prefab. cSettingsView fetches this component when
 * opening and passes it to each tab controller, so the general, notification and language tabs all
 * share these fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class rSettings : MonoBehaviour
{
    /// <summary>
    /// tabList, tabLabelList and tabsItemsContainer are indexed in parallel by tab number minus
    /// one, in the order General, Notifications, Languages. All three need that order and at least
    /// three entries.
    /// </summary>
    public List<UIButton> tabList;
    public List<UILabel> tabLabelList;

    public List<UIWidget> tabsItemsContainer;

    public UILabel usernameLabel;
    public UILabel emailLabel;
    public UILabel emailNotRegisteredLabel;
    public UILabel soundFXLabel;
    public UILabel musicLabel;
    public UILabel renameFreeBtnLabel;
    public UILabel renamePaidBtnLabel;
    public UILabel renameCostLabel;
    public UILabel ignoredPlayersLabel;
    public UILabel recoverAccountLabel;
    public UILabel recoveryEmailLabel;
    public UIButton renameFreeButton;
    public UIButton renamePaidButton;
    public UIToggle soundFXToggleButton;
    public UIToggle musicToggleButton;
    public UITexture heroImage;
    public UISprite noHeroImage;
    /// <summary>
    /// The glow line slides under whichever tab is selected.
    /// </summary>
    public UISprite tabGlowLine;
    public Shader shader;
    public UITexture mask;

    public UILabel staminaLabel;
    public UILabel energyLabel;
    public UILabel cropsLabel;
    public UILabel dailySummonLabel;
    public UILabel donotDisturbLabel;
    public UILabel timingLabel;
    public UIToggle staminaToggleButton;
    public UIToggle energyToggleButton;
    public UIToggle cropsToggleButton;
    public UIToggle dailySummonToggleButton;
    public UIToggle donotDisturbToggleButton;
       
    public UILabel selectLanguageLabel;
    public UILabel englishButtonLabel;
    public UILabel chineseButtonLabel;

    public UILabel feedbackBtnLabel;
    public UILabel buildVersionLabel;

    /// <summary>
    /// The two server labels and the dev panel button are hidden every time the settings view
    /// opens.
    /// </summary>
    public UILabel serverEnvironmentLabel;
    public UILabel serverURLLabel;
    public UIButton devPanelButton;
}
