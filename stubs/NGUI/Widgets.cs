// Stand-in for NGUI (the interface library): widgets hold their text, colour, alpha, sprite name and size.
// Nothing is drawn; the player reads them to print the screen.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>One side's anchor: relative to the target's side, plus pixels.</summary>
    public class AnchorPoint
    {
        public float relative, absolute;
        public void Set(float relative, float absolute) { this.relative = relative; this.absolute = absolute; }
    }
    public AnchorPoint topAnchor = new AnchorPoint();
    public Transform anchorTarget;
    /// <summary>Anchors the rect to a target with those margins (kept; nothing is laid out here).</summary>
    public void SetAnchor(GameObject go, int left, int bottom, int right, int top) { anchorTarget = go != null ? go.transform : null; }
    public void SetAnchor(Transform t) { anchorTarget = t; }
    public virtual float alpha { get; set; } = 1f;
    /// <summary>This alpha times the alphas of the widgets and panels above it.</summary>
    public float finalAlpha
    {
        get
        {
            float a = 1f;
            for (Transform t = transform; t != null; t = t.parent)
            {
                UIRect r = (UIRect)t.gameObject.FindComponent(typeof(UIRect));
                if (r != null) a *= r.alpha;
            }
            return a;
        }
    }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public override float alpha { get { return color.a; } set { color.a = value; } }
    public Vector2 localSize { get { return new Vector2(width, height); } }
}

public class UILabel : UIWidget
{
    string label = "";
    public string text { get { return label; } set { label = value ?? ""; } }
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
}

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public string spriteName = "";
    public Type type = Type.Simple;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : UIRect
{
    public int depth;
    public override float alpha { get; set; } = 1f;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
    public float pixelSizeAdjustment { get { return GetPixelSizeAdjustment(Screen.height); } }
    public float GetPixelSizeAdjustment(int height) { return (float)manualHeight / height; }
}

/// <summary>NGUI's slider: moving it sets value and runs onChange.</summary>
public class UISlider : UIWidget
{
    public static UISlider current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int numberOfSteps;
    float sliderValue = 1f;
    public float value
    {
        get { return sliderValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (v == sliderValue) return;
            sliderValue = v;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}

/// <summary>NGUI's click sender: on OnClick sends functionName to target (or to its own object).</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;

    void OnClick()
    {
        if (trigger != Trigger.OnClick || string.IsNullOrEmpty(functionName)) return;
        GameObject go = target != null ? target : gameObject;
        if (includeChildren) go.BroadcastMessage(functionName, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UICamera : MonoBehaviour
{
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public static class NGUITools
{
    /// <summary>The top object above go (where NGUI's UIRoot lives).</summary>
    public static GameObject GetRoot(GameObject go)
    {
        Transform t = go.transform;
        while (t.parent != null) t = t.parent;
        return t.gameObject;
    }
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        go.transform.parent = parent.transform;
        return go;
    }
    /// <summary>A copy of prefab under parent.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.name = prefab.name;
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
