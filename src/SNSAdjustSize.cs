/*
 * On Awake, sets the object's x and y scale from the screen aspect ratio, clamped to 1.333–1.775
 * and mapped linearly: widest gets maxSize, narrowest gets minSize.
 */
using UnityEngine;

public class SNSAdjustSize : MonoBehaviour 
{
	public float maxSize = 1.0f;
	public float minSize = 0.85f;

	void Awake()
	{
		AdjustSize();
	}

	private void AdjustSize()
	{
		float minRevoRes = 1.333f;
		float maxRevoRes = 1.775f;

		float resolution = (float)Screen.width / (float)Screen.height;

		if (resolution < minRevoRes)
			resolution = minRevoRes;
		if (resolution > maxRevoRes)
			resolution = maxRevoRes;

		resolution = maxRevoRes - resolution;
		// For example, a ratio of 1.554 gives 0.221 / 0.442 = 0.5, so the defaults yield 1 - 0.15
		// * 0.5 = 0.925.
		float percentage = resolution / (maxRevoRes - minRevoRes);

		float size = (maxSize - minSize) * percentage;

		size = maxSize - size;
		// The z scale is kept at 1 so the transform stays non-degenerate.
		gameObject.transform.localScale = new Vector3(size, size, 1f);
	}	
}
