/*
 * Spins its object about the z axis by rotateSpeed degrees each second, but only between Play and
 * Stop; the default of 720 makes two turns a second.
 */
using UnityEngine;

/// <summary>
/// 情侣身体 飞走时旋转
/// </summary>
public class Body : MonoBehaviour
{
    /// <summary>
    /// 每秒旋转角度
    /// </summary>
    public float rotateSpeed = 720;

    private bool playing;

    public Vector3 localEulerAngles
    {
        get { return transform.localEulerAngles; }
        set { transform.localEulerAngles = value; }
    }

    public void Play()
    {
        playing = true;
    }

    public void Stop()
    {
        playing = false;
    }

    void Update()
    {
        if (playing) localEulerAngles += new Vector3(0, 0, rotateSpeed * Time.deltaTime);
    }
}
