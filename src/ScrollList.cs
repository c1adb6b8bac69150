/*
 * In Start, makes count copies of itemPrefab as children and numbers them 0 to count - 1; a count
 * of zero makes none.
 */
using UnityEngine;

/// <summary>
/// 列表 由子项预设生成 count 个子项
/// </summary>
public class ScrollList : MonoBehaviour
{
    public ScrollListItem itemPrefab;
    public int count;

    void Start()
    {
        for (int i = 0; i < count; i++)
        {
            ScrollListItem item = Instantiate(itemPrefab);
            item.transform.SetParent(transform, false);
            item.index = i;
        }
    }
}
