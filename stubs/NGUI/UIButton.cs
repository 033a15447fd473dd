// Stand-in for NGUI's UIButtonColor and UIButton: state colours on the target widget, normal sprite, and OnClick running the onClick delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color disabledColor = Color.grey;

    [SerializeField] Color mDefaultColor = Color.white;
    [SerializeField] bool mInitDone;
    [SerializeField] State mState = State.Normal;

    protected State state
    {
        get { return mState; }
    }

    public Color defaultColor
    {
        get
        {
            Init();
            return mDefaultColor;
        }
        set
        {
            Init();
            mDefaultColor = value;
            if (mState == State.Normal) ApplyColor(value);
        }
    }

    protected UIWidget TargetWidget
    {
        get
        {
            // This is always the widget on the button's own object, while NGUI's tweenTarget can
            // point to another object.
            return GetComponent<UIWidget>();
        }
    }

    void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        UIWidget w = TargetWidget;
        if (w != null) mDefaultColor = w.color;
    }

    /// <summary>
    /// The instant argument is ignored and the colour is applied at once, while NGUI tweens it over
    /// the button's duration unless instant is true.
    /// </summary>
    public virtual void SetState(State state, bool instant)
    {
        Init();
        mState = state;
        ApplyColor(ColorOf(state));
        OnStateChanged();
    }

    protected virtual void OnStateChanged() { }

    Color ColorOf(State s)
    {
        switch (s)
        {
            case State.Hover: return hover;
            case State.Disabled: return disabledColor;
            // Pressed gets the default colour because this class has no pressed colour, unlike
            // NGUI's UIButtonColor.
            default: return mDefaultColor;
        }
    }

    void ApplyColor(Color c)
    {
        UIWidget w = TargetWidget;
        if (w != null) w.color = c;
    }

    public void ResetDefaultColor()
    {
        Init();
        mState = State.Normal;
        ApplyColor(mDefaultColor);
        OnStateChanged();
    }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool IsEnableClickSound = true;

    [SerializeField] string mNormalSprite;
    [SerializeField] bool mIsEnabled = true;

    // As in NGUI, a disabled button also switches off its collider (if it has one), so it takes no touches.
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider c = GetComponent<Collider>();
            return c != null ? c.enabled : mIsEnabled;
        }
        set
        {
            mIsEnabled = value;
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public string normalSprite
    {
        get
        {
            if (mNormalSprite == null)
            {
                UISprite sprite = TargetWidget as UISprite;
                if (sprite != null) mNormalSprite = sprite.spriteName;
            }
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            if (state == State.Normal) ApplySprite();
        }
    }

    protected override void OnStateChanged()
    {
        if (mNormalSprite != null && state == State.Normal) ApplySprite();
    }

    void ApplySprite()
    {
        UISprite sprite = TargetWidget as UISprite;
        if (sprite != null) sprite.spriteName = mNormalSprite;
    }

    // The button whose onClick delegates are running.
    public static UIButton current;

    protected virtual void OnClick()
    {
        if (!isEnabled) return;
        UIButton previous = current;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = previous; }
    }
}
