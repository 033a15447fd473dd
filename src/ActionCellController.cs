using UnityEngine;

/// <summary>
/// The chat's yes/no confirmation cell: Show fills and opens it, eActionCell's buttons answer it.
/// Yes runs the action given to Show; either answer closes the cell.
/// </summary>
public class ActionCellController : MonoBehaviour
{
	public ActionInfoCell cell;

	private System.Action yesAction;

	public bool IsOpen
	{
		get { return cell.gameObject.activeSelf; }
	}

	public void Show(string message, string noTextKey, string yesTextKey, System.Action onYes)
	{
		yesAction = onYes;
		cell.Init(message, noTextKey, yesTextKey);
		cell.gameObject.SetActive(true);
	}

	public void DoAction()
	{
		System.Action action = yesAction;
		Close();
		if (action != null)
		{
			action();
		}
	}

	public void DiscardAction()
	{
		Close();
	}

	private void Close()
	{
		yesAction = null;
		cell.gameObject.SetActive(false);
	}
}
