// Stand-in for NGUI (tweens): UITweener plays over its duration, then disables itself and runs onFinished; TweenPosition moves, TweenAlpha fades.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay = 0f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor;
    float direction = 1f;
    bool started;
    float wait;

    protected abstract void OnUpdate(float f);
    public abstract void SetStartToCurrentValue();
    public abstract void SetCurrentValueToStart();
    public abstract void SetCurrentValueToEnd();

    // Unscaled time, so menus still move while the game is paused.
    protected void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (!started)
        {
            started = true;
            wait = delay;
        }
        if (wait > 0f)
        {
            wait -= dt;
            return;
        }
        // This plays linearly and once only, while NGUI's UITweener also has an animation curve,
        // loop and ping-pong styles and an ignoreTimeScale switch.
        factor += duration > 0f ? direction * dt / duration : direction;
        if (factor >= 1f || factor <= 0f)
        {
            factor = Mathf.Clamp01(factor);
            OnUpdate(factor);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            OnUpdate(factor);
        }
    }

    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    // Back to the start of the current direction.
    public void ResetToBeginning()
    {
        started = false;
        factor = direction > 0f ? 0f : 1f;
        OnUpdate(factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float f)
    {
        value = Vector3.Lerp(from, to, f);
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetCurrentValueToStart() { value = from; }
    public override void SetCurrentValueToEnd() { value = to; }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float own = 1f;

    // The alpha of the widget on this object, if there is one.
    public float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            return w != null ? w.alpha : own;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
            own = value;
        }
    }

    protected override void OnUpdate(float f)
    {
        value = Mathf.Lerp(from, to, f);
    }

    public override void SetStartToCurrentValue() { from = value; }
    public override void SetCurrentValueToStart() { value = from; }
    public override void SetCurrentValueToEnd() { value = to; }
}
