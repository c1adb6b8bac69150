using UnityEngine;

/// <summary>
/// 本地坐标从 from 移动到 to
/// </summary>
public class TweenMove : TweenEvents
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float t)
    {
        transform.localPosition = Vector3.Lerp(from, to, t);
    }
}
