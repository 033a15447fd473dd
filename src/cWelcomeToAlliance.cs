/// <summary>
/// The welcome shown over the alliance screen after joining or creating an alliance.
/// </summary>
public class cWelcomeToAlliance : Singleton<cWelcomeToAlliance>
{
	/// <summary>
	/// Set only while the welcome is shown, so IsOpen reads it directly.
	/// </summary>
	private rWelcomeToAlliance welcomeRef;

	protected cWelcomeToAlliance()
	{
	}

	public bool IsOpen
	{
		get { return welcomeRef != null; }
	}

	public void Open(mAllianceInfo allianceInfo)
	{
		// The panel comes from the alliance manager's references, so nothing is shown unless the
		// alliance screen is open.
		if (!Singleton<cAllianceManager>.Instance.IsOpen)
		{
			return;
		}
		welcomeRef = Singleton<cAllianceManager>.Instance.ManagerRef.welcometoAllianceRef;
		Singleton<cLocale>.Instance.SetLabelString("KEY_WELCOME_TO_ALLIANCE", welcomeRef.titleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_OK", welcomeRef.okBtnLbl);
		welcomeRef.allianceNameLbl.text = allianceInfo.AllianceName;
		welcomeRef.descriptionTextLbl.text = allianceInfo.Description;
		welcomeRef.allianceIcon.spriteName = Singleton<cAllianceUtills>.Instance.GetAllianceSigilName(allianceInfo.SigilID);
		welcomeRef.gameObject.SetActive(true);
	}

	public void Close()
	{
		if (welcomeRef != null)
		{
			welcomeRef.gameObject.SetActive(false);
		}
		// Cleared even when it is already null, so IsOpen is false after any Close.
		welcomeRef = null;
	}
}
