/*
 * Plays a tween over time: Play restarts from zero, and each Update passes Apply a progress equal
 * to time over duration. A one-shot tween clamps progress to 0..1, stops when time reaches
 * duration and invokes onComplete with its own object. A pingPong tween goes from 0 to 1 and back
 * forever and never completes.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 补间基类 播放 duration 秒后触发 onComplete pingPong 时来回循环
/// </summary>
public abstract class TweenEvents : MonoBehaviour
{
    [System.Serializable]
    public class OnCompleteEvent : UnityEvent<GameObject> { }

    public float duration = 1;
    public bool pingPong;
    public OnCompleteEvent onComplete = new OnCompleteEvent();

    private float time;
    private bool playing;

    public void Play()
    {
        time = 0;
        playing = true;
    }

    public void Stop()
    {
        playing = false;
    }

    void Update()
    {
        if (!playing) return;
        time += Time.deltaTime;
        if (pingPong)
        {
            Apply(Mathf.PingPong(time / duration, 1));
            return;
        }
        Apply(Mathf.Clamp(time / duration, 0, 1));
        if (time >= duration)
        {
            playing = false;
            onComplete.Invoke(gameObject);
        }
    }

    /// <summary>
    /// 按进度 0 到 1 设置
    /// </summary>
    protected abstract void Apply(float t);
}
