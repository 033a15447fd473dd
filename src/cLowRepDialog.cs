/// <summary>
/// Shown instead of the raids when the player's reputation is under the share of its cap that
/// raiding needs (GameData.MinimumRaidRep).
/// </summary>
public class cLowRepDialog : Singleton<cLowRepDialog>
{
	protected cLowRepDialog() {}

	public void showLowRepDialog()
	{
		string title = Singleton<cLocale>.Instance.GetString("KEY_SORRY");
		string message = Singleton<cLocale>.Instance.GetString("KEY_LOW_REPUTATION");
		Singleton<cCommonDialog>.Instance.ShowText(title, message, cCommonDialog.dialogButtonType.Ok);
	}
}
