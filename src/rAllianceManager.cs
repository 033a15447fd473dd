/*
 * Inspector-filled references for the alliance manager: the five tab buttons with their labels,
 * the common view, and the reference holder for each sub-screen, from search and info through
 * create, manage, sigil selection and the guide.
 */
using UnityEngine;

public class rAllianceManager : MonoBehaviour
{
	public UIButton joinTab;
	public UIButton createTab;
	
	public UILabel joinTabLbl;
	public UILabel createTabLbl;
	public UIButton optionsTab;
	public UILabel optionsTabLbl;
	public UIButton scanTab;
	public UILabel scanTabLbl;
	public UIButton myAllianceTab;

	public UILabel myAllianceTabLbl;
	public GameObject commonView;
	public rSearchAllianceUpdated joinAllianceGrpRef;

	public rAllianceInfoUpdated allianceInfoGrpRef;

	public rWelcomeToAlliance welcometoAllianceRef;

	public rSendAllianceMessage sendAllianceRequestRef;

	public rCreateAlliance createAllinaceRefs;
	public rMyAlliance myAllianceGrpRefs;

	public rSelectSigil selectSigilRefs;

	public rManageAllianceUpdated manageAllianceGrpRefs;

	public rAllianceGuide guideGrpRefs;

    /// <summary>
    /// Separate tab groups for the my-alliance view and the create-or-join view.
    /// </summary>
    public GameObject MyAllianceViewTabsGrp;
    public GameObject createOrJoinViewTabsGrp;
    public rAllianceSubMenu allianceSubMenu;
}
