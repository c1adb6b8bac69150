/*
 * Counts a Text's shown number towards the target given by the last SetValue. The step per second
 * is the whole jump measured from the shown value at that call, times changeSpeed, so going from 0
 * to 100 at speed 1 takes one second whatever the distance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字文本 约 1/changeSpeed 秒变到新值
/// </summary>
public class IntText : MonoBehaviour
{
    public float changeSpeed = 1;

    private Text text;
    private float current;
    private float from;
    private int value;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    public void SetValue(int value)
    {
        if (value == this.value) return;
        from = current;
        this.value = value;
    }

    void Update()
    {
        current = Mathf.MoveTowards(current, value, Mathf.Abs(value - from) * changeSpeed * Time.deltaTime);
        text.text = ((int)current).ToString();
    }
}
