// Stand-in for NGUI (the UI library): widgets (sprites, labels, textures), their atlas, font and draw call, and
// text measuring. Nothing is drawn: each widget keeps its state so the game can set it and read it back.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>The batch a widget is drawn in; only its render queue is asked for.</summary>
public class UIDrawCall
{
    public int renderQueue = 3000;
}

/// <summary>A sprite sheet, known by name.</summary>
public class UIAtlas : MonoBehaviour
{
}

/// <summary>A bitmap font; the game reads its material and its dynamic font.</summary>
public class UIFont : MonoBehaviour
{
    [SerializeField] private Material mMaterial;
    [SerializeField] private Font mDynamicFont;

    public Material material
    {
        get { return mMaterial ?? (mMaterial = new Material(Shader.Find("Unlit/Transparent Colored")) { mainTexture = new Texture2D(1, 1) }); }
        set { mMaterial = value; }
    }
    public Font dynamicFont { get { return mDynamicFont ?? (mDynamicFont = new Font { name = name }); } set { mDynamicFont = value; } }
}

/// <summary>What widgets and panels share: their place in the tree of UI rectangles.</summary>
public abstract class UIRect : MonoBehaviour
{
    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }

    /// <summary>The nearest widget or panel above this one.</summary>
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
                if (t.gameObject.TryGetComponent(out UIRect rect)) return rect;
            // a placeholder parent stands for prefab content: its widget grows
            return transform.parent != null ? transform.parent.GetComponent<UIWidget>() : null;
        }
    }
}

/// <summary>A rectangle of the UI with a color, a size and a depth.</summary>
public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    private UIDrawCall mDrawCall;

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public virtual int width { get { return mWidth; } set { mWidth = Math.Max(value, 2); } }
    public virtual int height { get { return mHeight; } set { mHeight = Math.Max(value, 2); } }
    public bool isVisible { get { return isActiveAndEnabled && mColor.a > 0.001f; } }
    public UIDrawCall drawCall { get { return mDrawCall ?? (mDrawCall = new UIDrawCall { renderQueue = 3000 + mDepth }); } }

    /// <summary>Gives the widget the natural size of its content.</summary>
    public virtual void MakePixelPerfect() { }
}

/// <summary>What sprites and textures share.</summary>
public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    [SerializeField] protected Flip mFlip = Flip.Nothing;
    [SerializeField] protected float mFillAmount = 1f;

    public Flip flip { get { return mFlip; } set { mFlip = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

/// <summary>An image out of an atlas, by name.</summary>
public class UISprite : UIBasicSprite
{
    [SerializeField] private UIAtlas mAtlas;
    [SerializeField] private string mSpriteName = "";
    [SerializeField] private Material mMaterial;
    /// <summary>The game's own addition to its NGUI: the sprite drawn greyed out.</summary>
    public bool isGray;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    /// <summary>The material it is drawn with (its atlas's); the game tints it.</summary>
    public Material material
    {
        get { return mMaterial ?? (mMaterial = new Material(Shader.Find("Unlit/Transparent Colored"))); }
        set { mMaterial = value; }
    }
}

/// <summary>An image of a texture.</summary>
public class UITexture : UIBasicSprite
{
    [SerializeField] private Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    public override void MakePixelPerfect()
    {
        if (mTexture == null) return;
        mWidth = Math.Max(mTexture.width, 2);
        mHeight = Math.Max(mTexture.height, 2);
    }
}

/// <summary>A text, with its color, size and wrapping width.</summary>
public class UILabel : UIWidget
{
    [SerializeField] private string mText = "";
    [SerializeField] private int mFontSize = 16;
    [SerializeField] private int mMaxWidth;
    [SerializeField] private bool mEncoding = true;
    [SerializeField] private Material mMaterial;

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
    public int maxWidth { get { return mMaxWidth; } set { mMaxWidth = value; } }
    public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }
    public Material material { get { return mMaterial ?? (mMaterial = new Material(Shader.Find("Unlit/Text"))); } set { mMaterial = value; } }

    /// <summary>Sets NGUIText up to measure this label's text.</summary>
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFontSize;
        NGUIText.rectWidth = mMaxWidth > 0 ? Math.Min(mMaxWidth, width) : width;
        NGUIText.rectHeight = height;
        NGUIText.encoding = mEncoding;
    }

    /// <summary>Fits the text into the label's width and the given height; false when some had to be left out.</summary>
    public bool Wrap(string text, out string final, int height)
    {
        UpdateNGUIText();
        NGUIText.rectHeight = height;
        return NGUIText.WrapText(text, out final);
    }

    /// <summary>The [url=...] link under a point; no text is laid out, so none.</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Match m = Regex.Match(mText, @"\[url=([^\]]*)\]");
        return m.Success && Vector3.Distance(worldPos, transform.position) < Math.Max(width, height) ? m.Groups[1].Value : null;
    }
}

/// <summary>Text measuring with a plain model: a wide (CJK) character is fontSize wide, any other half that.</summary>
public static class NGUIText
{
    public static int fontSize = 16;
    public static int rectWidth = 1000000;
    public static int rectHeight = 1000000;
    public static bool encoding = true;

    /// <summary>The text without its [color] and [url] codes.</summary>
    public static string StripSymbols(string text)
    {
        return text == null ? "" : encoding ? Regex.Replace(text, @"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisu]|/?sub|/?sup|/?url(?:=[^\]]*)?|c|/c)\]", "") : text;
    }

    private static float CharWidth(char c) { return c > 0x2E80 ? fontSize : fontSize * 0.5f; }

    /// <summary>The size the text takes when wrapped at the given width (no wrapping when it is 0).</summary>
    public static Vector2 CalculatePrintedSize(string text, float regionWidth)
    {
        float x = 0, widest = 0;
        int lines = 1;
        foreach (char c in StripSymbols(text))
        {
            if (c == '\n') { widest = Math.Max(widest, x); x = 0; lines++; continue; }
            float w = CharWidth(c);
            if (regionWidth > 0 && x + w > regionWidth && x > 0) { widest = Math.Max(widest, x); x = 0; lines++; }
            x += w;
        }
        return new Vector2(Math.Max(widest, x), lines * fontSize);
    }

    /// <summary>Breaks the text into lines of rectWidth, keeping as many lines as fit in rectHeight.</summary>
    public static bool WrapText(string text, out string final)
    {
        text = text ?? "";
        int maxLines = Math.Max(1, rectHeight / Math.Max(fontSize, 1));
        var sb = new System.Text.StringBuilder();
        float x = 0;
        int lines = 1;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (encoding && c == '[')
            {
                int end = text.IndexOf(']', i);
                if (end > i && StripSymbols(text.Substring(i, end - i + 1)).Length == 0)
                {
                    sb.Append(text, i, end - i + 1);
                    i = end;
                    continue;
                }
            }
            float w = c == '\n' ? 0 : CharWidth(c);
            if (c == '\n' || (x + w > rectWidth && x > 0))
            {
                if (++lines > maxLines) { final = sb.ToString(); return false; }
                sb.Append('\n');
                x = 0;
                if (c == '\n') continue;
            }
            sb.Append(c);
            x += w;
        }
        final = sb.ToString();
        return true;
    }
}

/// <summary>A layer of widgets: its depth orders it among panels, its alpha fades them all, its clip region scrolls.</summary>
public class UIPanel : UIRect
{
    [SerializeField] private int mDepth;
    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private Vector2 mClipOffset;
    [SerializeField] private Vector4 mClipRegion = new Vector4(0, 0, Screen.width, Screen.height);

    public int depth { get { return mDepth; } set { mDepth = value; } }
    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
    /// <summary>The corners of the visible region in world space: bottom left, top left, top right, bottom right.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            float cx = mClipRegion.x + mClipOffset.x, cy = mClipRegion.y + mClipOffset.y;
            float hw = mClipRegion.z * 0.5f, hh = mClipRegion.w * 0.5f;
            Transform t = transform;
            return new[]
            {
                t.TransformPoint(new Vector3(cx - hw, cy - hh)), t.TransformPoint(new Vector3(cx - hw, cy + hh)),
                t.TransformPoint(new Vector3(cx + hw, cy + hh)), t.TransformPoint(new Vector3(cx + hw, cy - hh)),
            };
        }
    }
}

/// <summary>The top of the UI.</summary>
public class UIRoot : MonoBehaviour
{
}
