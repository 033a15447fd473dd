using System.Collections;
using UnityEngine;

/// <summary>
/// A chat info cell without buttons. Show(message) keeps it open until Hide; the coroutine Show
/// keeps it open for the given seconds, then closes it and runs onClosed.
/// </summary>
public class BasicInfoCellController : MonoBehaviour
{
	public BasicInfoCell cell;

	public bool IsOpen
	{
		get { return cell.gameObject.activeSelf; }
	}

	public void Show(string message)
	{
		cell.Init(message);
		cell.gameObject.SetActive(true);
	}

	public IEnumerator Show(string message, float seconds, string noText, string yesText, System.Action onClosed)
	{
		cell.Init(message, noText, yesText);
		cell.gameObject.SetActive(true);

		yield return new WaitForSeconds(seconds);

		Hide();
		if (onClosed != null)
		{
			onClosed();
		}
	}

	public void Edit(string message)
	{
		cell.Message.text = message;
	}

	public void Hide()
	{
		cell.gameObject.SetActive(false);
	}
}
