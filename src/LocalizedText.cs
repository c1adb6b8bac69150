/*
 * Sets its Text to the localized string whenever key is assigned. Localize reads
 * Resources/Localization once into a static table shared by every instance, splitting each line at
 * its first '=' and trimming both sides. Lines with no '=', or with '=' first, are skipped, and a
 * later duplicate key wins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 本地化文本 Resources/Localization.txt 中 key=value 每行一条
/// </summary>
public class LocalizedText : MonoBehaviour
{
    private static Dictionary<string, string> strings;

    private string _key;

    /// <summary>
    /// 键 没有对应文本时显示键本身
    /// </summary>
    public string key
    {
        get { return _key; }
        set
        {
            _key = value;
            GetComponent<Text>().text = Localize(value);
        }
    }

    static string Localize(string key)
    {
        if (strings == null)
        {
            strings = new Dictionary<string, string>();
            foreach (string line in ((TextAsset)Resources.Load("Localization")).text.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0) strings[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }
        string value;
        return strings.TryGetValue(key, out value) ? value : key;
    }
}
