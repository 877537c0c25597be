// Stand-in for NGUI's tweens: they run from `from` to `to` over their duration after `delay`, then call
// their onFinished list.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub holds only a code callback. NGUI's EventDelegate can also name a target object and a
/// method, with parameters; this stub cannot.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public bool oneShot;

    public EventDelegate(Callback call) { callback = call; }
    public void Execute() { if (callback != null) callback(); }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            d.Execute();
            if (d.oneShot) list.Remove(d);
        }
    }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        foreach (EventDelegate d in list) if (d.callback == callback) return d;
        EventDelegate e = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(e);
        return e;
    }
    public static void Add(List<EventDelegate> list, EventDelegate ev) { if (!list.Exists(d => d.callback == ev.callback)) list.Add(ev); }
    public static void Set(List<EventDelegate> list, Callback callback) { list.Clear(); list.Add(new EventDelegate(callback)); }
    public static bool Remove(List<EventDelegate> list, Callback callback) { return list.RemoveAll(d => d.callback == callback) > 0; }
    public static bool Remove(List<EventDelegate> list, EventDelegate ev) { return list.RemoveAll(d => d.callback == ev.callback) > 0; }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public static UITweener current;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    float factor;
    float elapsed;
    bool forward = true;
    bool begun;


    /// <summary>
    /// The factor always advances linearly by Time.deltaTime. NGUI's tweener can use unscaled real
    /// time (its ignoreTimeScale option) and an easing method or animation curve, and this stub has
    /// neither.
    /// </summary>
    void Update()
    {
        if (!begun) { begun = true; elapsed = 0; }
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        float step = duration > 0 ? Time.deltaTime / duration : 1f;
        factor = Mathf.Clamp01(factor + (forward ? step : -step));
        bool done = forward ? factor >= 1f : factor <= 0f;
        if (style != Style.Once && done) { if (style == Style.PingPong) forward = !forward; else factor = 0; done = false; }
        Sample(factor, done);
        if (done)
        {
            enabled = false;
            current = this;
            EventDelegate.Execute(onFinished);
            current = null;
        }
    }

    public void Sample(float f, bool isFinished) { OnUpdate(f, isFinished); }
    protected abstract void OnUpdate(float f, bool isFinished);

    public void Play(bool playForward)
    {
        forward = playForward;
        begun = false;
        enabled = true;
    }
    public void ResetToBeginning()
    {
        begun = false;
        factor = forward ? 0f : 1f;
        Sample(factor, false);
    }
    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
    public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    /// <summary>
    /// Only a UIRect, or failing that a UIWidget, carries the alpha here. NGUI's TweenAlpha can
    /// also fade a SpriteRenderer or a material.
    /// </summary>
    UIRect Rect { get { return (UIRect)gameObject.FindComponent(typeof(UIRect)) ?? gameObject.GetComponent<UIWidget>(); } }
    public float value { get { return Rect.alpha; } set { Rect.alpha = value; } }
    protected override void OnUpdate(float f, bool isFinished) { value = Mathf.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override void OnUpdate(float f, bool isFinished) { value = from + (to - from) * f; }
}
