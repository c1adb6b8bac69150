/*
 * Drives one half of a couple. Fly tweens it by movePosition in world space over 0.8 seconds at a
 * linear pace and plays its Body. When the tween ends, onComplete receives this game object. Reset
 * stops the tween and restores the local position saved in Awake and a zero Body rotation, so a
 * pooled couple reappears in its starting pose.
 */
using UnityEngine;

/// <summary>
/// 情侣人 一个情侣由2部分组成
/// </summary>
public class LoverHuman : Human
{
    public Vector3 movePosition;

    public TweenEvents.OnCompleteEvent onComplete;

    private Body body;

    private Vector3 initLocalPosition;

    protected override void Awake()
    {
        base.Awake();

        body = transform.Find("Body").GetComponent<Body>();

        initLocalPosition = localPosition;
    }

    /// <summary>
    /// 飞走
    /// </summary>
    public void Fly()
    {
        iTween.MoveBy(gameObject, iTween.Hash(
                "amount", movePosition,
                "time", 0.8f,
                "space", Space.World,
                "easetype", iTween.EaseType.linear,
                "oncomplete", "OnMoveComplete"
                ));
        body.Play();
    }

    public void OnMoveComplete()
    {
        if (onComplete != null)
        {
            onComplete.Invoke(gameObject);
        }
    }

    public void Reset()
    {
        iTween.Stop(gameObject);
        body.Stop();
        localPosition = initLocalPosition;
        body.localEulerAngles = Vector3.zero;
    }
}
