using UnityEngine;

/// <summary>
/// Frame animation of a UISprite: the sprites namePrefix + 1 .. frameCount in turn at framesPerSecond.
/// Played once, it calls the onComplete delegate with its parameter; looped, it never completes.
/// </summary>
public class SNSUISpriteAnimation : MonoBehaviour
{
	public delegate void OnCompleteDelegate(object obj);

	public int framesPerSecond = 10;
	public string namePrefix = "";
	public bool loop = false;
	public int frameCount = 8;

	private UISprite sprite;
	private float delta;
	private int frameIndex;
	private bool isActive;
	private OnCompleteDelegate onCompleteDelegate;
	private object onCompleteParam;

	public bool isPlaying
	{
		get { return enabled && isActive; }
	}

	public int frameIndexPlaying
	{
		get { return frameIndex; }
	}

	/// <summary>
	/// Sets (or, with null, clears) what runs when a single play reaches its last frame.
	/// </summary>
	public void onComplete(OnCompleteDelegate callBack, object param)
	{
		onCompleteDelegate = callBack;
		onCompleteParam = param;
	}

	/// <summary>
	/// Goes on from the frame shown; after a finished play it starts again at the first frame.
	/// </summary>
	public void Play()
	{
		if (frameIndex + 1 >= frameCount)
		{
			frameIndex = 0;
		}
		isActive = true;
		delta = 0f;
		ShowFrame();
	}

	public void Pause()
	{
		isActive = false;
	}

	/// <summary>
	/// Back to the first frame, stopped: Play starts it.
	/// </summary>
	public void ResetToBeginning()
	{
		isActive = false;
		frameIndex = 0;
		delta = 0f;
		ShowFrame();
	}

	void Update()
	{
		if (!isActive || framesPerSecond <= 0)
			return;

		delta += Time.deltaTime;
		float rate = 1f / framesPerSecond;

		while (isActive && delta >= rate)
		{
			delta -= rate;
			if (frameIndex + 1 < frameCount)
			{
				frameIndex++;
				ShowFrame();
			}
			else if (loop)
			{
				frameIndex = 0;
				ShowFrame();
			}
			else
			{
				isActive = false;
				OnCompleteDelegate callBack = onCompleteDelegate;
				if (callBack != null)
				{
					callBack(onCompleteParam);
				}
			}
		}
	}

	private void ShowFrame()
	{
		if (sprite == null)
		{
			sprite = GetComponent<UISprite>();
		}
		if (sprite != null && !string.IsNullOrEmpty(namePrefix))
		{
			sprite.spriteName = namePrefix + (frameIndex + 1);
		}
	}
}
