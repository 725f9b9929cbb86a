// Stand-in for NGUI (the UI library): the controls (button, toggle, input, popup list, progress bar, slider,
// scroll bar), drag and drop, the UI camera and the tooltip. They react to the messages a click sends
// (go.SendMessage("OnClick")), as NGUI's controls do.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A clickable object: runs its onClick list when clicked and enabled; swaps its sprite when pressed.</summary>
public class UIButton : MonoBehaviour
{
    public static UIButton current;

    [SerializeField] private string mNormalSprite;
    [SerializeField] private string mPressedSprite;
    [SerializeField] private bool mIsEnabled = true;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Whether it reacts to clicks; switching it also switches the object's collider, as NGUI does.</summary>
    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set
        {
            mIsEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
        }
    }

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = TargetSprite();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    public string pressedSprite { get { return mPressedSprite; } set { mPressedSprite = value; } }

    private UISprite TargetSprite() { return GetComponent<UISprite>(); }

    private void Awake()
    {
        if (mNormalSprite == null) mNormalSprite = TryGetComponent(out UISprite sprite) ? sprite.spriteName : "";
    }

    private void OnPress(bool isPressed)
    {
        if (!isEnabled) return;
        UISprite sprite = TargetSprite();
        string name = isPressed && !string.IsNullOrEmpty(mPressedSprite) ? mPressedSprite : mNormalSprite;
        if (sprite != null && !string.IsNullOrEmpty(name)) sprite.spriteName = name;
    }

    private void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

/// <summary>A check box; toggles in the same group (not 0) are radio buttons: switching one on switches the others off.</summary>
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    private static readonly List<UIToggle> list = new List<UIToggle>();

    public int group;
    [SerializeField] private bool mIsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value { get { return mIsActive; } set { Set(value); } }

    private void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    private void OnDisable() { list.Remove(this); }

    private void OnClick()
    {
        if (!enabled) return;
        if (mIsActive && group != 0) return;
        value = !mIsActive;
    }

    private void Set(bool state)
    {
        if (mIsActive == state) return;
        mIsActive = state;
        if (state && group != 0)
            foreach (UIToggle other in list.ToArray())
                if (other != this && other.group == group && other.mIsActive) other.Set(false);
        UIToggle previous = current;
        current = this;
        try { EventDelegate.Execute(onChange); }
        finally { current = previous; }
    }
}

/// <summary>Shows the objects of its activate list (hides those of deactivate) while the toggle beside it is on.</summary>
public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    private void Awake() { EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle); }

    public void Toggle()
    {
        bool val = UIToggle.current.value;
        if (!enabled) return;
        foreach (GameObject go in activate) go.SetActive(val);
        foreach (GameObject go in deactivate) go.SetActive(!val);
    }
}

/// <summary>A text field: keeps its value, shows it (or the default text) in its label, and reports changes and submits.</summary>
public class UIInput : MonoBehaviour
{
    public static UIInput current;
    private static UIInput selection;

    public UILabel label;
    public int characterLimit;
    [SerializeField] private string mValue = "";
    [SerializeField] private string mDefaultText = "";
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (mValue == value) return;
            mValue = value;
            UpdateLabel();
            Fire(onChange);
        }
    }

    public string text { get { return value; } set { this.value = value; } }

    public string defaultText { get { return mDefaultText; } set { mDefaultText = value ?? ""; UpdateLabel(); } }

    public bool isSelected
    {
        get { return selection == this; }
        set { if (value) selection = this; else if (selection == this) selection = null; }
    }

    private void Awake()
    {
        if (label == null)
        {
            UILabel[] labels = GetComponentsInChildren<UILabel>(true);
            if (labels.Length > 0) label = labels[0];
            // a placeholder field stands for the prefab's, whose label is a child
            else if (transform.Find("Label") != null) label = transform.Find("Label").GetComponent<UILabel>();
        }
        if (label != null && string.IsNullOrEmpty(mDefaultText) && string.IsNullOrEmpty(mValue)) mDefaultText = label.text;
        UpdateLabel();
    }

    private void OnClick() { isSelected = true; }

    /// <summary>Reports the value as submitted (the Enter key).</summary>
    public void Submit() { Fire(onSubmit); }

    private void Fire(List<EventDelegate> delegates)
    {
        UIInput previous = current;
        current = this;
        try { EventDelegate.Execute(delegates); }
        finally { current = previous; }
    }

    private void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }
}

/// <summary>A drop-down list of strings; choosing one sets value and reports it.</summary>
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    [SerializeField] private string mSelectedItem;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            UIPopupList previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }
}

/// <summary>A bar filled from 0 to 1; a change of value is reported through onChange.</summary>
public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    [SerializeField] private float mValue = 1f;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            UIProgressBar previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }
}

/// <summary>A progress bar with a thumb the player drags.</summary>
public class UISlider : UIProgressBar
{
    public Transform thumb;
}

/// <summary>The bar beside a scroll view: its value is the scrolled position from 0 to 1.</summary>
public class UIScrollBar : UIProgressBar
{
}

/// <summary>An object the player can drag and drop: it goes back under its parent when released.</summary>
public class UIDragDropItem : MonoBehaviour
{
    [SerializeField] protected Transform mParent;
    protected bool mDragging;

    protected virtual void Awake() { mParent = transform.parent; }

    /// <summary>The drag begins (the OnDragStart message).</summary>
    protected virtual void OnDragStart()
    {
        mDragging = true;
        mParent = transform.parent;
        UIDragScrollView drag = GetComponent<UIDragScrollView>();
        if (drag != null) drag.enabled = false;
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (mDragging) transform.localPosition += (Vector3)delta;
    }

    /// <summary>The drag ends (the OnDragEnd message): dropped on the object under the pointer.</summary>
    protected virtual void OnDragEnd()
    {
        if (!mDragging) return;
        OnDragDropRelease(UICamera.hoveredObject);
    }

    /// <summary>Dropped on a surface (or on nothing): back under its parent, which is laid out again.</summary>
    protected virtual void OnDragDropRelease(GameObject surface)
    {
        mDragging = false;
        UIDragScrollView drag = GetComponent<UIDragScrollView>();
        if (drag != null) drag.enabled = true;
        if (mParent != null && transform.parent != mParent) transform.SetParent(mParent, false);
        if (mParent == null) return;
        UIGrid grid = mParent.GetComponent<UIGrid>();
        if (grid != null) grid.repositionNow = true;
        UITable table = mParent.GetComponent<UITable>();
        if (table != null) table.repositionNow = true;
    }
}

/// <summary>Passes a drag on its object to a scroll view (its own, or the one it lies in).</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private void OnDrag(Vector2 delta)
    {
        UIScrollView sv = scrollView != null ? scrollView : NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null && enabled) sv.Drag(delta);
    }

    private void OnDragEnd()
    {
        UIScrollView sv = scrollView != null ? scrollView : NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null && enabled) sv.StoppedMoving();
    }
}

/// <summary>The camera that sees the UI and turns input into messages; here the player sends the messages, and
/// the camera only answers what the game asks of it.</summary>
public class UICamera : MonoBehaviour
{
    private static readonly List<UICamera> list = new List<UICamera>();
    private static Camera mCurrentCamera;

    /// <summary>The object under the pointer (the player sets it before a drop).</summary>
    public static GameObject hoveredObject;
    /// <summary>Where the last touch hit, in world space.</summary>
    public static Vector3 lastWorldPosition;

    public float rangeDistance = -1f;

    /// <summary>The camera that saw the current event; the main UI camera when none is set.</summary>
    public static Camera currentCamera { get { return mCurrentCamera != null ? mCurrentCamera : mainCamera; } set { mCurrentCamera = value; } }

    /// <summary>The camera of the first UI camera, else the scene's main camera.</summary>
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera c in list) if (c != null && c.GetComponent<Camera>() != null) return c.GetComponent<Camera>();
            return Camera.main;
        }
    }

    private void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    private void OnDisable() { list.Remove(this); }
}

/// <summary>The tooltip: one in the scene shows the text asked for in its label.</summary>
public class UITooltip : MonoBehaviour
{
    private static UITooltip instance;

    public UILabel text;

    private void Awake() { instance = this; }
    private void OnDestroy() { if (instance == this) instance = null; }

    public static void Show(string tooltipText)
    {
        if (instance == null || instance.text == null) return;
        instance.text.text = tooltipText ?? "";
        instance.text.alpha = string.IsNullOrEmpty(tooltipText) ? 0f : 1f;
    }

    public static void Hide() { Show(null); }
}
