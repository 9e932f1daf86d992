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
        Apply(playStyle == Style.Once ? Mathf.Min(t, 1f) : Mathf.PingPong(t, 1f));
    }

    protected abstract void Apply(float t);
}
