using UnityEngine;

/// <summary>
/// A tap on an inbox entry shows it.
/// </summary>
public class eInboxCell : MonoBehaviour {
	public void OnClick() {
		Singleton<cInbox>.Instance.OpenEntry(GetComponent<rInboxCell>().entryId);
	}
}
