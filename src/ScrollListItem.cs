using UnityEngine;

/// <summary>
/// 列表子项
/// </summary>
public class ScrollListItem : MonoBehaviour
{
    public int index;
}
