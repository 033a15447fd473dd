/// <summary>
/// The dialog after an unexpected exception: the game state can no longer be trusted, so its one
/// way on is to quit.
/// </summary>
public class cCrashDialog : Singleton<cCrashDialog>
{
	protected cCrashDialog ()
	{
	}

	public void Show (string messageKey)
	{
		Singleton<cErrorDialog>.Instance.Show ("KEY_OOPS", messageKey, cErrorDialog.Action.Quit, string.Empty, false);
	}
}
