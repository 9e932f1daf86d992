/*
 * Lerps the local scale between from and to; the defaults keep it at one.
 */
using UnityEngine;

public class XTweenScale : XTweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float t)
    {
        transform.localScale = Vector3.Lerp(from, to, t);
    }
}
