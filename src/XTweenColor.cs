/*
 * Lerps the whole color of the attached UI Graphic, alpha included, between from and to.
 */
using UnityEngine;
using UnityEngine.UI;

public class XTweenColor : XTweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void Apply(float t)
    {
        GetComponent<Graphic>().color = Color.Lerp(from, to, t);
    }
}
