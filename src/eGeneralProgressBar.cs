using UnityEngine;

/// <summary>
/// A progress bar over an object that fills in a given time and then ends the object's busy state
/// and removes itself.
/// </summary>
public class eGeneralProgressBar : MonoBehaviour
{
	public UISprite barWidget;
	public UISprite barBgWidget;
	public UILabel caption;

	private float time;
	private float elapsed;
	private mIsoObjectExt isoObject;
	private bool isDone;

	public void Initialize (float time, string caption, mIsoObjectExt isoObject)
	{
		this.time = time;
		this.caption.text = caption;
		this.isoObject = isoObject;
		elapsed = 0f;
		isDone = false;
		barWidget.fillAmount = 0f;
	}

	void Update ()
	{
		if (isDone) {
			return;
		}
		elapsed += Time.deltaTime;
		barWidget.fillAmount = time > 0f ? Mathf.Clamp01 (elapsed / time) : 1f;
		if (elapsed >= time) {
			isDone = true;
			Singleton<cIsoUI>.Instance.GeneralProgressBarComplete (isoObject);
			Destroy (gameObject);
		}
	}
}
