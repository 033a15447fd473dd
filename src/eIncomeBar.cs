using UnityEngine;

/// <summary>
/// The income timer over a building or a planted plot: the bar fills from the start time to the end
/// of the income (or growing) time and the label counts down the time left.
/// </summary>
public class eIncomeBar : MonoBehaviour
{
	public UISprite barWidget;
	public UISprite barBgWidget;
	public UISprite barIconWidget;
	public UILabel barLblWidget;

	private int incomeTime;
	private int startTime;
	private bool isRunning;

	/// <summary>
	/// incomeTime is the length in seconds, startTime the game time it began at.
	/// </summary>
	public void Initialize (int incomeTime, int startTime, bool isRunning)
	{
		this.incomeTime = incomeTime;
		this.startTime = startTime;
		this.isRunning = isRunning;
		Refresh ();
	}

	void Update ()
	{
		if (isRunning) {
			Refresh ();
		}
	}

	private void Refresh ()
	{
		int elapsed = Singleton<cData>.Instance.GameData.GameTimer - startTime;
		int remaining = Mathf.Max (0, incomeTime - elapsed);
		barWidget.fillAmount = incomeTime > 0 ? Mathf.Clamp01 ((float)elapsed / incomeTime) : 1f;
		barLblWidget.text = GenericHelper.GetTimeFormat (remaining);
	}
}
