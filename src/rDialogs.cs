using UnityEngine;

/// <summary>
/// Class holding all references, NEVER define methods here.
/// The parent of the dialogs and the blocker shown behind them.
/// </summary>
public class rDialogs : Singleton<rDialogs>
{
	public GameObject dlgBlocker;
}
