/*
 * Sets the Image's alpha to from plus (to - from) times progress and keeps its colour; with from 1
 * and to 0, halfway gives 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图片透明度从 from 渐变到 to
/// </summary>
public class TweenFade : TweenEvents
{
    public float from = 1;
    public float to;

    protected override void Apply(float t)
    {
        Image image = GetComponent<Image>();
        Color color = image.color;
        image.color = new Color(color.r, color.g, color.b, from + (to - from) * t);
    }
}
