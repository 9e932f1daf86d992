/*
 * Fades the attached UI Graphic by lerping only its alpha between from and to, leaving its RGB
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class XTweenAlpha : XTweener
{
    public float from = 0f;
    public float to = 1f;

    protected override void Apply(float t)
    {
        Graphic graphic = GetComponent<Graphic>();
        Color color = graphic.color;
        color.a = Mathf.Lerp(from, to, t);
        graphic.color = color;
    }
}
