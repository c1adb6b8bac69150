/*
 * Each panel registers itself under its object name in a static table and hides in Awake. Open
 * looks the name up, so a name with no registered panel throws, and the panel that woke last under
 * a name is the one that opens.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 面板 醒来时按对象名注册并隐藏
/// </summary>
public class Panel : MonoBehaviour
{
    private static Dictionary<string, Panel> panels = new Dictionary<string, Panel>();

    void Awake()
    {
        panels[name] = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开当前场景中该名称的面板
    /// </summary>
    public static void Open(string name)
    {
        panels[name].gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
