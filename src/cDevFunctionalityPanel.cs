using UnityEngine;

/// <summary>
/// Developer panel from the settings view: debug mode (battle debug info) and a player name that
/// the next attack targets instead of the chosen one.
/// </summary>
public class cDevFunctionalityPanel : Singleton<cDevFunctionalityPanel>
{
	private const string NO_PLAYER_NAME = "Enter Name";

	public bool debugMode = false;
	public string playerToAttackName = NO_PLAYER_NAME;

	private GameObject panel;
	private rDevFunctionalityPanel refs;

	protected cDevFunctionalityPanel()
	{
	}

	public void Open()
	{
		if (panel != null)
		{
			return;
		}

		panel = Instantiate(Resources.Load("DevFunctionalityPanel")) as GameObject;
		Singleton<cViewStack>.Instance.PushView(panel, Close, ViewScreen.Dialog);
		panel.transform.parent = Singleton<rDialogs>.Instance.gameObject.transform;
		panel.transform.localPosition = Vector3.zero;
		panel.transform.localScale = Vector3.one;
		refs = panel.GetComponent<rDevFunctionalityPanel>();

		refs.debugModeToggle.value = debugMode;
		refs.playerToAttackInputField.text = playerToAttackName;
		UIInput input = refs.playerToAttackInputField.GetComponent<UIInput>();
		if (input != null)
		{
			input.value = playerToAttackName;
		}
	}

	/// <summary>
	/// The switch follows the mode, whatever the toggle did with the tap itself.
	/// </summary>
	public void DebugModeToggled()
	{
		debugMode = !debugMode;
		refs.debugModeToggle.value = debugMode;
	}

	/// <summary>
	/// An empty name means no target is forced.
	/// </summary>
	public void PlayerToAttackSubmitted()
	{
		string name = InputText(refs.playerToAttackInputField);
		playerToAttackName = name.Length > 0 ? name : NO_PLAYER_NAME;
	}

	/// <summary>
	/// What was typed in an input field: the input's value, or the label's text without one.
	/// </summary>
	private static string InputText(UILabel field)
	{
		UIInput input = field.GetComponent<UIInput>();
		string text = input != null ? input.value : field.text;
		return text == null ? string.Empty : text.Trim();
	}

	public void Close()
	{
		if (panel == null)
		{
			return;
		}
		PlayerToAttackSubmitted();
		Singleton<cViewStack>.Instance.PopView(panel);
		Destroy(panel);
		panel = null;
		refs = null;
	}
}
