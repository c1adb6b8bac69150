using UnityEngine;

/// <summary>
/// 一排金币 随 Move 向下移动
/// </summary>
public class Coins : MonoBehaviour
{
    /// <summary>
    /// 顶部 画布坐标
    /// </summary>
    public float top
    {
        get { return GameController.GetInstance().WorldToCanvasPoint(transform.position).y + ((RectTransform)transform).rect.height; }
    }
}
