using UnityEngine;

/// <summary>
/// Runs from 0 to 1 over duration seconds each time it is enabled: Once stops at 1, Loop goes
/// back and forth. Subclasses apply the value.
/// </summary>
public abstract class XTweener : MonoBehaviour
{
    public enum Style
    {
        Once, Loop
    }

    public Style playStyle = Style.Once;
    public float duration = 1f;
    float time;

    protected void OnEnable()
    {
        time = 0f;
        Apply(0f);
    }

    protected void Update()
    {
        time += Time.deltaTime;
        float t = duration > 0f ? time / duration : 1f;
        if (playStyle == Style.Once)
            t = Mathf.Min(t, 1f);
        else
        {
            t %= 2f;
            if (t > 1f)
                t = 2f - t;
        }
        Apply(t);
    }

    protected abstract void Apply(float t);
}
