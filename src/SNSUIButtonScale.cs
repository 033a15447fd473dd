using UnityEngine;

/// <summary>
/// Shrinks a tapped market cell while it is pressed and gives it back its scale on release.
/// </summary>
public class SNSUIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 pressed = new Vector3(0.95f, 0.95f, 0.95f);

	private Vector3 originalScale;
	private bool isStarted;

	void Start()
	{
		Init();
	}

	private void Init()
	{
		if (isStarted)
			return;

		isStarted = true;
		if (tweenTarget == null)
		{
			tweenTarget = transform;
		}
		originalScale = tweenTarget.localScale;
	}

	void OnPress(bool isPressed)
	{
		if (!enabled)
			return;

		Init();
		tweenTarget.localScale = isPressed ? Vector3.Scale(originalScale, pressed) : originalScale;
	}

	void OnDisable()
	{
		if (isStarted && tweenTarget != null)
		{
			tweenTarget.localScale = originalScale;
		}
	}
}
