// Stand-in for NGUI's UIPanel, UIScrollView, UIDragScrollView, UIRoot and UICamera: they keep their state; UICamera knows the UI camera.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] Vector2 mClipOffset;

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }
}

public class UIScrollView : MonoBehaviour
{
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

    /// <summary>
    /// This body is empty, while NGUI's version moves the content back to the contentPivot
    /// position.
    /// </summary>
    public void ResetPosition()
    {
    }
}

public class UIDragScrollView : MonoBehaviour
{
    UIScrollView mScroll;

    public UIScrollView scrollView
    {
        get { return mScroll; }
        set { mScroll = value; }
    }
}

public class UIRoot : MonoBehaviour
{
    public int activeHeight = 720;
}

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();

    public bool allowMultiTouch = true;

    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera c in list)
                if (c != null && c.isActiveAndEnabled) return c.GetComponent<Camera>();
            return null;
        }
    }

    public static Camera currentCamera
    {
        get { return mainCamera; }
    }

    public static int CountInputSources()
    {
        // This is always 0, while NGUI counts the touches and mouse buttons held down.
        return 0;
    }

    void OnEnable()
    {
        list.Remove(this);
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}
