/// <summary>
/// The alliance guide, opened over the alliance screen by the help button.
/// </summary>
public class cAllianceGuideView : Singleton<cAllianceGuideView>
{
	/// <summary>
	/// Set only while the guide is shown; IsOpen reads it, and Close clears it so a second Close
	/// does nothing.
	/// </summary>
	private rAllianceGuide guideRef;

	protected cAllianceGuideView()
	{
	}

	public bool IsOpen
	{
		get { return guideRef != null; }
	}

	public void Open()
	{
		// The guide's group lives inside the alliance screen's view, so without that screen there
		// is nothing to show.
		if (!Singleton<cAllianceManager>.Instance.IsOpen)
		{
			return;
		}
		guideRef = Singleton<cAllianceManager>.Instance.ManagerRef.guideGrpRefs;
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCE_GUIDE", guideRef.titleLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_ALLIANCE_GUIDE_TEXT", guideRef.guideTextLbl);
		Singleton<cLocale>.Instance.SetLabelString("KEY_CLOSE", guideRef.closeBtnLbl);
		guideRef.gameObject.SetActive(true);
	}

	public void Close()
	{
		if (guideRef != null)
		{
			guideRef.gameObject.SetActive(false);
		}
		guideRef = null;
	}
}
