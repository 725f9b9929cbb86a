// Stand-in for NGUI (the UI library): tweens (a value moved from "from" to "to" over the engine's game time),
// the typewriter effect and sprite animations. Each runs in Update and reports its end through onFinished.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Moves a factor from 0 to 1 (or back) over duration seconds after delay, and applies it in OnUpdate.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    /// <summary>The tween whose onFinished is running.</summary>
    public static UITweener current;

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    [SerializeField] private float mFactor;
    [SerializeField] private bool mForward = true;
    [SerializeField] private bool mPlayed;
    private float mDelayLeft;

    /// <summary>Where the tween is, from 0 (from) to 1 (to); setting it applies the value at once.</summary>

    /// <summary>Whether there is anything to animate; a tween with nothing to do does not start on its own.</summary>
    protected virtual bool Changes { get { return true; } }

    private void Start()
    {
        if (mPlayed) return;
        if (!Changes)
        {
            enabled = false;
            return;
        }
        mPlayed = true;
        mDelayLeft = delay;
        Sample(mFactor, false);
    }

    private void Update()
    {
        if (!mPlayed) return;
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (mDelayLeft > 0)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0) return;
            delta = -mDelayLeft;
            mDelayLeft = 0;
        }
        float step = duration > 0 ? delta / duration : 1f;
        mFactor += mForward ? step : -step;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor += Mathf.Ceil(-mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mForward = false; }
            else if (mFactor < 0f) { mFactor = -mFactor; mForward = true; }
        }
        if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            UITweener previous = current;
            current = this;
            try { EventDelegate.Execute(onFinished); }
            finally { current = previous; }
            return;
        }
        Sample(mFactor, false);
    }

    /// <summary>Applies the value at a factor, shaped by the method and the curve.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float f = Mathf.Clamp01(factor);
        if (method == Method.EaseIn) f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
        else if (method == Method.EaseOut) f = Mathf.Sin(0.5f * Mathf.PI * f);
        else if (method == Method.EaseInOut) f = f - Mathf.Sin(2f * Mathf.PI * f) / (2f * Mathf.PI);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(f) : f, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward() { Play(true); }

    /// <summary>Plays from where the tween is, towards "to" (forward) or "from".</summary>
    public void Play(bool forward = true)
    {
        mForward = forward;
        mPlayed = true;
        mDelayLeft = delay;
        enabled = true;
        Sample(mFactor, false);
    }

    /// <summary>Back to the start of the current direction, value applied.</summary>
    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        mDelayLeft = delay;
        Sample(mFactor, false);
    }

    /// <summary>The tween of type T on an object (added when missing), set to play from the start over duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.style = Style.Once;
        comp.duration = duration;
        comp.delay = 0;
        comp.mFactor = 0;
        comp.mForward = true;
        comp.mPlayed = true;
        comp.mDelayLeft = 0;
        comp.enabled = true;
        return comp;
    }
}

/// <summary>Moves the object's local position.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override bool Changes { get { return from != to; } }
    protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }
}

/// <summary>Scales the object.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override bool Changes { get { return from != to; } }
    protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }
}

/// <summary>Turns the object, through its Euler angles.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
    protected override bool Changes { get { return from != to; } }
    protected override void OnUpdate(float factor, bool isFinished) { value = Quaternion.Euler(from + (to - from) * factor); }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

/// <summary>Fades the object's widget, or its panel.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            if (TryGetComponent(out UIWidget w)) return w.alpha;
            if (TryGetComponent(out UIPanel p)) return p.alpha;
            return 1f;
        }
        set
        {
            if (TryGetComponent(out UIWidget w)) w.alpha = value;
            else if (TryGetComponent(out UIPanel p)) p.alpha = value;
            else
            {
                UIWidget grown = GetComponent<UIWidget>();
                if (grown != null) grown.alpha = value;
            }
        }
    }

    protected override bool Changes { get { return from != to; } }
    protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }
}

/// <summary>Tints the object's widget (or the material of its renderer).</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get
        {
            if (TryGetComponent(out UIWidget w)) return w.color;
            if (TryGetComponent(out Renderer r) && r.material != null) return r.material.color;
            return Color.white;
        }
        set
        {
            if (TryGetComponent(out UIWidget w)) w.color = value;
            else if (TryGetComponent(out Renderer r) && r.material != null) r.material.color = value;
        }
    }

    protected override bool Changes { get { return from != to; } }
    protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

/// <summary>Shows its label's text a few characters at a time.</summary>
public class TypewriterEffect : MonoBehaviour
{
    public static TypewriterEffect current;

    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private UILabel mLabel;
    private string mFullText;
    private string mShown;
    private float mChars;
    private bool mActive;

    /// <summary>Whether it is still typing.</summary>
    public bool isActive { get { return mActive; } }

    private UILabel Label { get { return mLabel != null ? mLabel : (mLabel = GetComponent<UILabel>()); } }

    private void OnEnable() { ResetToBeginning(); }

    /// <summary>Starts typing the label's text again from its first character.</summary>
    public void ResetToBeginning()
    {
        UILabel label = Label;
        mFullText = label == null ? "" : (mActive && label.text == mShown ? mFullText : label.text);
        mChars = 0;
        mActive = true;
        Show();
    }

    /// <summary>Shows all the text at once and reports the end.</summary>
    public void Finish()
    {
        if (!mActive) return;
        mChars = mFullText.Length;
        Show();
        Done();
    }

    private void Update()
    {
        if (!mActive) return;
        UILabel label = Label;
        if (label != null && label.text != mShown) mFullText = label.text;
        mChars += Mathf.Max(1, charsPerSecond) * Time.deltaTime;
        if (Show()) Done();
    }

    /// <summary>Puts the typed part in the label; true when it is all there.</summary>
    private bool Show()
    {
        int n = Mathf.Min(Mathf.FloorToInt(mChars), mFullText.Length);
        mShown = mFullText.Substring(0, n);
        if (Label != null) Label.text = mShown;
        return n >= mFullText.Length;
    }

    private void Done()
    {
        mActive = false;
        TypewriterEffect previous = current;
        current = this;
        try { EventDelegate.Execute(onFinished); }
        finally { current = previous; }
    }
}

/// <summary>Flips its sprite through the frames namePrefix1, namePrefix2... at framesPerSecond, once or in a loop.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
    public int framesPerSecond = 30;
    public bool loop = true;
    [SerializeField] private int mFrameCount = 10;
    [SerializeField] private bool mActive = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private int mIndex;
    private float mDelta;

    public bool isPlaying { get { return mActive; } }

    public void Play()
    {
        if (!mActive && !loop && mIndex + 1 >= mFrameCount) mIndex = 0;
        mActive = true;
    }
    public void Pause() { mActive = false; }

    /// <summary>Back to the first frame.</summary>
    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0;
        ShowFrame();
    }

    private void ShowFrame()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(namePrefix)) sprite.spriteName = namePrefix + (mIndex + 1);
    }

    private void Update()
    {
        if (!mActive || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mActive && mDelta >= rate)
        {
            mDelta -= rate;
            if (mIndex + 1 < mFrameCount) mIndex++;
            else if (loop) mIndex = 0;
            else
            {
                mActive = false;
                EventDelegate.Execute(onFinished);
                return;
            }
            ShowFrame();
        }
    }
}
