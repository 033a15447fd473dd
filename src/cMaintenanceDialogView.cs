/// <summary>
/// Shown when the server answers that it is down for maintenance (E-187); reconnecting starts the
/// loading over, which goes on once the server is back.
/// </summary>
public class cMaintenanceDialogView : Singleton<cMaintenanceDialogView>
{
	protected cMaintenanceDialogView ()
	{
	}

	public void ShowMaintenanceDialog ()
	{
		Singleton<cErrorDialog>.Instance.Show ("KEY_MAINTENANCE_TITLE", "KEY_MAINTENANCE_MESSAGE", cErrorDialog.Action.Reconnect, "E-187", false, Singleton<cLoading>.Instance.RetryConnection);
	}
}
