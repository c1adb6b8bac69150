/*
 * Pools the couples the player runs through. Create pops an inactive couple from a static stack,
 * or instantiates the controller's prefab, then sets its position and index and reruns Start to
 * work out its sideways speed. A Move component drifts it vertically, and couples at or past
 * loversMoveXIndex also slide sideways each frame while the game is in GAME. Fly and Angry stop
 * both movements, OnMoveComplete returns the couple to the pool, and disabling it runs Reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 情侣
/// </summary>
public class Lovers : MonoBehaviour
{
    #region 对象池
    /// <summary>
    /// 对象池
    /// </summary>
    private static Stack<Lovers> pool;

    /// <summary>
    /// 生产
    /// </summary>
    /// <param name="parent">父对象</param>
    /// <param name="localPosition">本地位置</param>
    /// <param name="index">序号</param>
    /// <returns></returns>
    public static Lovers Create(Transform parent, Vector3 localPosition, int index)
    {

        // 从池中获得
        Lovers item = GetItem();
        if (item == null)
        {
            // 创建
            item = Instantiate(GameController.GetInstance().loversPrefab);
            item.transform.SetParent(parent, false);
        }
        else
        {
            item.gameObject.SetActive(true);
        }
        // 设置属性
        item.localPosition = localPosition;
        item.index = index;
        // The engine runs Start only on first use, so a reused couple takes its new index's speed
        // and side here.
        item.Start();
        return item;
    }

    /// <summary>
    /// 对象池中获取一个对象
    /// </summary>
    /// <returns></returns>
    private static Lovers GetItem()
    {
        // The stack exists only after the first recycle.
        if (pool == null || pool.Count == 0) return null;
        return pool.Pop();
    }

    /// <summary>
    /// 对象池中回收
    /// </summary>
    /// <param name="item">对象</param>
    private static void RecycleItem(Lovers item)
    {
        if (pool == null) pool = new Stack<Lovers>();
        // Deactivating runs OnDisable, which resets the couple before it is stored.
        item.gameObject.SetActive(false);
        pool.Push(item);
    }
    #endregion

    public int index { get; set; }

    /// <summary>
    /// 坐标
    /// </summary>
    public Vector3 position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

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
    /// 中心坐标
    /// </summary>
    public Vector2 center
    {
        get
        {
            return transform.localPosition;
        }
    }

    public float top
    {
        get { return center.y + height / 2; }
    }

    public float bottom
    {
        get { return center.y - height / 2; }
    }


    public LoverHuman boy;
    public LoverHuman girl;

    private Move move;
    
    void Awake()
    {
        move = GetComponent<Move>();
    }

    private float moveXSpeed;

    void Start()
    {
        // The speed grows by loversMoveXAcceleration per index past loversMoveXIndex and is
        // clamped. With a minimum of 2, a maximum of 5, acceleration 0.1 and a start index of 40,
        // index 50 gives 3.
        moveXSpeed = GameController.GetInstance().loversMoveXMinSpeed + (index - GameController.GetInstance().loversMoveXIndex) * GameController.GetInstance().loversMoveXAcceleration;
        moveXSpeed = Mathf.Clamp(moveXSpeed, GameController.GetInstance().loversMoveXMinSpeed, GameController.GetInstance().loversMoveXMaxSpeed);
        // Couples right of centre move left.
        if (center.x > 0) moveXSpeed = -moveXSpeed;
    }

    private bool moveX = true;

    // Update is called once per frame
    void Update()
    {
        // Once the status leaves GAME, sideways drift stays off until Reset, even during REVIVE.
        if (GameController.GetInstance().gameStatus != GameController.GameStatus.GAME)
        {
            moveX = false;
        }
        // The step is per frame, not per second, so it ignores timeScale and varies with frame
        // rate.
        if(moveX && index >= GameController.GetInstance().loversMoveXIndex)
            transform.localPosition +=new Vector3(moveXSpeed,0,0);
    }

    /// <summary>
    /// 飞行
    /// </summary>
    public void Fly()
    {
        move.Stop();
        moveX = false;
        boy.Fly();
        girl.Fly();
    }

    /// <summary>
    /// 回收
    /// </summary>
    public void Recycle()
    {
        RecycleItem(this);
    }

    public void OnMoveComplete()
    {
        Recycle();
    }

    private void OnDisable()
    {
        Reset();
    }

    /// <summary>
    /// Restarts both movements and returns both halves to their starting pose.
    /// </summary>
    public void Reset()
    {
        move.Play();
        moveX = true;
        boy.Reset();
        girl.Reset();
    }

    public void Angry()
    {
        move.Stop();
        moveX = false;

        boy.Angry();
        girl.Angry();
    }
}
