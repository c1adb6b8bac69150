/*
 * Pools street tiles. Create takes the next prefab from GameController.streetPrefab and reuses an
 * inactive pooled street with the same name, or instantiates the prefab under that name, then
 * places it. Awake makes the height follow the width at the native aspect ratio. Each frame a
 * street checks its top in canvas space and returns to the pool once it is below the bottom edge.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 道路
/// </summary>
public class Street : MonoBehaviour
{

    /// <summary>
    /// 预设
    /// </summary>
    private static Street prefab;



    #region 对象池
    /// <summary>
    /// 对象池
    /// </summary>
    private static List<Street> pool;

    /// <summary>
    /// 生产
    /// </summary>
    /// <param name="parent">父对象</param>
    /// <param name="localPosition">本地位置</param>
    /// <returns></returns>
    public static Street Create(Transform parent, Vector3 localPosition)
    {
        // Reading the property advances the map block, so it is read once per street.
        prefab = GameController.GetInstance().streetPrefab;

        // 从池中获得
        Street item = GetItem(prefab.name);
        if (item == null)
        {
            // 创建
            item = Instantiate(prefab);
            item.transform.SetParent(parent, false);

            // Instantiate appends (Clone) to the name; restoring the prefab name lets GetItem
            // match pooled copies.
            item.name = prefab.name;
        }
        else
        {
            item.gameObject.SetActive(true);
        }
        // 设置属性
        item.localPosition = localPosition;

            return item;
    }

    /// <summary>
    /// 对象池中获取一个对象
    /// </summary>
    /// <returns></returns>
    private static Street GetItem(string name)
    {
        if (pool == null || pool.Count == 0) return null;
        // Linear search, taking the first pooled street with that name.
        for (int i = 0; i < pool.Count; i++)
        {
            if (pool[i].name == name)
            {
                Street temp = pool[i];
                pool.RemoveAt(i);
                return temp;
            }
        }
        return null;
    }

    /// <summary>
    /// 清空池
    /// </summary>
    public static void Clear()
    {
        // Only forgets pooled references; the objects stay in the scene.
        if (pool != null)
        {
            pool.Clear();
        }
    }

    /// <summary>
    /// 回收
    /// </summary>
    public void Recycle()
    {
        RecycleItem(this);
    }

    /// <summary>
    /// 对象池中回收
    /// </summary>
    /// <param name="item">对象</param>
    private static void RecycleItem(Street item)
    {
        if (pool == null) pool = new List<Street>();
        // Deactivating stops Update, so a pooled street is not checked again.
        item.gameObject.SetActive(false);
        pool.Add(item);
    }
    #endregion

    /// <summary>
    /// 本地坐标
    /// </summary>
    public Vector3 localPosition
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    /// <summary>
    /// 宽度
    /// </summary>
    public float width
    {
        get { return ((RectTransform)transform).rect.width; }
    }

    /// <summary>
    /// 高度
    /// </summary>
    public float height
    {
        get { return ((RectTransform)transform).rect.height; }
    }

    /// <summary>
    /// 道路的顶部
    /// </summary>
    public float top
    {
        get
        {
            // Canvas y of the transform plus its height, so a street at -300 with height 200 has
            // its top at -100.
            return GameController.GetInstance().WorldToCanvasPoint(transform.position).y + height;
        }
    }

    public float nativeWidth;
    public float nativeHeight;

    void Awake()
    {
        AspectRatioFitter aspect = gameObject.AddComponent<AspectRatioFitter>();
        aspect.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
        // Native 1080 by 540 gives a ratio of 2, so the height is half the width.
        aspect.aspectRatio = nativeWidth / nativeHeight;
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (name.Equals("grass"))
        {
            Debug.Log(prefab.name + "prefab.name");
            gameObject.transform.SetAsLastSibling();
        }
        // 回收
        if (top < -GameController.GetInstance().screenSize.y / 2)
        {
            // Fires once the top passes below half the canvas height under the centre.
            Recycle();
        }
    }
}
