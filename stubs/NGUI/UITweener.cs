// Stand-in for NGUI's UITweener: moves a value from `from` to `to` over `duration` along animationCurve,
// in Update, then disables itself. Begin reuses the tween already on the object and gives it the default curve.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;

    private float mFactor;
    private float mDirection = 1f;
    private bool mStarted;
    private float mStartTime;

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float now = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = now + delay;
        }
        if (now < mStartTime)
        {
            return;
        }
        mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
        bool finished = mFactor >= 1f || mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor, finished);
        // Every tween here runs once and then stops. NGUI's tween can also loop or ping-pong by
        // its style, and it sends its finished notifications when it stops.
        if (finished)
        {
            enabled = false;
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        float value = Mathf.Clamp01(factor);
        // No easing method is applied before the curve, which NGUI's Sample does.
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(value) : value, isFinished);
    }

    public void Reset()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    protected UIWidget Widget
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();
            return widget != null ? widget : GetComponentInChildren<UIWidget>();
        }
    }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        return Restart(comp != null ? comp : go.AddComponent<T>(), duration);
    }

    protected static T Restart<T>(T comp, float duration) where T : UITweener
    {
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
        comp.enabled = true;
        return comp;
    }

    protected static T Finish<T>(T comp) where T : UITweener
    {
        if (comp.duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
