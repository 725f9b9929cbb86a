// Stand-in for NGUI (the UI library): NGUITools, the helpers that add children and widgets and look things up.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A new empty child, on the parent's layer, at the parent's origin.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject();
        if (parent != null) Adopt(parent, go);
        return go;
    }

    /// <summary>A copy of the prefab (Object.Instantiate) as a child, on the parent's layer, at the parent's origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab, parent != null ? parent.transform : null);
        if (parent != null) Adopt(parent, go);
        return go;
    }

    private static void Adopt(GameObject parent, GameObject go)
    {
        Transform t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>A new child holding a widget of type T, drawn at the given depth.</summary>
    public static T AddWidget<T>(GameObject go, int depth) where T : UIWidget
    {
        GameObject child = AddChild(go);
        child.name = typeof(T).Name;
        T widget = child.AddComponent<T>();
        widget.depth = depth;
        return widget;
    }

    /// <summary>One more than the deepest widget at or under the object.</summary>
    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth);
        return depth + 1;
    }

    /// <summary>Gives the object a box collider the size of its widget.</summary>
    public static void AddWidgetCollider(GameObject go)
    {
        if (go == null) return;
        if (!go.TryGetComponent(out BoxCollider box)) box = go.AddComponent<BoxCollider>();
        UpdateWidgetCollider(go);
    }

    /// <summary>Sizes the object's box collider to its widget.</summary>
    public static void UpdateWidgetCollider(GameObject go)
    {
        if (go == null || !go.TryGetComponent(out BoxCollider box)) return;
        if (!go.TryGetComponent(out UIWidget w)) return;
        // Here the collider is centred on the object and sized to its own widget alone, unlike
        // NGUI, which sizes and centres it on the bounds of the widgets at and under the object.
        box.center = Vector3.zero;
        box.size = new Vector3(w.width, w.height, 0f);
    }

    /// <summary>The first T on the object or above it.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : go.GetComponentInParent<T>();
    }

    /// <summary>The camera that sees a layer.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (Camera cam in Object.FindObjectsOfType<Camera>())
            if ((cam.cullingMask & mask) != 0) return cam;
        return UICamera.mainCamera;
    }

    /// <summary>The text with its '[' escaped so that a label shows it as it is.</summary>
    public static string EscapeSymbols(string text)
    {
        return text == null ? null : text.Replace("[", "[[]");
    }
}
