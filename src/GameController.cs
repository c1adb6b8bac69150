/*
 * Runs one round of the endless run. Start sizes everything from the canvas, lays two streets and
 * the first couple or coin row, and puts the game into GAME. Each Update steps a map timer that
 * moves to the next set of street prefabs every changeStreetSkinTime seconds, with one transition
 * street between. It also tops up streets and couples or coins as they scroll, and judges the
 * front couple once the player's y reaches it. Pause and Continue save and restore the time scale
 * and status, and Revive runs the game at double speed until reviveCount more couples are passed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主控制器
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// GameStatus
    /// </summary>
    public enum GameStatus
    {
        START,
        GAME,
        REVIVE,
        PAUSE,
        GAMEOVER
    }

    /// <summary>
    /// Strees
    /// </summary>
    [System.Serializable]
    public class Strees
    {
        /// <summary>
        /// Block prefabs of one map, in the order that maps other than the first hand them out.
        /// </summary>
        public Street[] Array;

        /// <summary>
        /// Starts with four empty slots.
        /// </summary>
        public Strees()
        {
            Array = new Street[4];
        }


        public Strees(int length)
        {
            Array = new Street[length];
        }

        /// <summary>
        /// Read-only access to Array; an index out of range throws just as the array itself would.
        /// </summary>
        public Street this[int index]
        {
            get
            {
                return Array[index];
            }
        }
    }

    /// <summary>
    /// 道路预设
    /// </summary>
    [SerializeField]
    public Strees[] streetPrefabs;

    /// <summary>
    /// 道路预设
    /// </summary>
    public Street streetPrefab
    {
        // Each read picks the next street prefab and may advance mapBlockIndex, so read it once
        // per street. While a transition is pending it returns excessiveStreet. Map 0 draws a
        // random block, and any other map steps through its blocks in order and wraps, so a map of
        // 3 blocks yields 0, 1, 2, 0.
        get
        {
            // 排泄道
            if (isExcessiveStreet) return excessiveStreet;

            // 一个地图一个地图的，因为带有故事情节 所以需要播放完一个地图再到下一个地图
            if (mapIndex != 0)
            {
                // 没有地图块了，则从第一块重新开始
                if (mapBlockIndex >= streetPrefabs[mapIndex].Array.Length)
                {
                    mapBlockIndex = 0;
                }
                Street street = streetPrefabs[mapIndex].Array[mapBlockIndex];
                mapBlockIndex++;
                return street;
            }
            // Random.Range on ints excludes the upper bound, so every block of map 0 can be drawn.
            return streetPrefabs[mapIndex].Array[Random.Range(0, streetPrefabs[mapIndex].Array.Length)];
        }
    }

    private static GameController _instance;
    /// <summary>
    /// Looks the controller up in the scene on first use and caches it. Unity's == treats a
    /// destroyed object as null, so after a scene reload the lookup runs again.
    /// </summary>
    public static GameController GetInstance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<GameController>();
        }
        return _instance;
    }

    /// <summary>
    /// 道路父对象
    /// </summary>
    public Transform streetParent;

    /// <summary>
    /// 玩家
    /// </summary>
    public PlayerController player;

    public GameObject Body;

    /// <summary>
    /// 暂停
    /// </summary>
    public GameObject pauseBtn;

    /// <summary>
    /// 死亡线
    /// </summary>
    public GameObject reviveLines;

    /// <summary>
    /// 死亡震动
    /// </summary>
    public TweenMove shake;

    /// <summary>
    /// 最顶部菜单
    /// </summary>
    public GameObject topMenu;

    /// <summary>
    /// 排泄道预设
    /// </summary>
    public Street excessiveStreet;


    /// <summary>
    /// 情侣对象
    /// </summary>
    public Transform loversParent;

    /// <summary>
    /// 情侣预设
    /// </summary>
    public Lovers loversPrefab;

    /// <summary>
    /// 从第几对情侣开始左右移动
    /// </summary>
    public int loversMoveXIndex = 40;

    /// <summary>
    /// 第一对情侣Y坐标
    /// </summary>
    public float firstLoversPositionY;

    /// <summary>
    /// 情侣间距
    /// </summary>
    public float loversDistance;

    /// <summary>
    /// 情侣最小间距
    /// </summary>
    public float loversMinDistance;

    /// <summary>
    /// 后面情侣的间隔缩减
    /// </summary>
    public float distanceDecline;

    /// <summary>
    /// 情侣X坐标最小值
    /// </summary>
    public float loversMinX;

    /// <summary>
    /// 情侣X坐标最大值
    /// </summary>
    public float loversMaxX;

    /// <summary>
    /// 情侣左右移动加速度
    /// </summary>
    public float loversMoveXAcceleration;

    /// <summary>
    /// 情侣左右移动最小速度
    /// </summary>
    public float loversMoveXMinSpeed;

    /// <summary>
    /// 情侣左右移动最大速度
    /// </summary>
    public float loversMoveXMaxSpeed;
    

    //mapIndex,用于管理地图预设
    private int mapIndex = 0;
    /// <summary>
    /// Next block to hand out from the current map. Only maps other than 0 use it, and Update
    /// resets it on each map change.
    /// </summary>
    private int mapBlockIndex = 0;


    /// <summary>
    /// 地图生成计时
    /// </summary>
    private float mapTimer = 0;

    /// <summary>
    /// 更换新地图时间
    /// </summary>
    private float changeStreetSkinTime = 30;


    /// <summary>
    /// 重生次数
    /// </summary>
    public int reviveCount = 10;


    /// <summary>
    /// 存活最大距离
    /// </summary>
    public float maxSurvivalDistance = 20;

    /// <summary>
    /// Couples not yet reached by the player, oldest first; Update judges and removes index 0.
    /// </summary>
    private List<Lovers> loversList = new List<Lovers>();
    /// <summary>
    /// Coin rows in creation order; only the last one is read, by lastTop.
    /// </summary>
    private List<Coins> CoinsList = new List<Coins>();

    /// <summary>
    /// Centre of the random number of couples made between coin rows; see CreateLoversOrCoin.
    /// </summary>
    private int LoverToCoinCount = 10;

    /// <summary>
    /// Set by Update on a map change. While it is set, streetPrefab returns the transition street,
    /// and CreateStreet clears it after placing that street.
    /// </summary>
    private bool isExcessiveStreet;
    /// <summary>
    /// Which kind was spawned last, so that lastTop measures the newest object.
    /// </summary>
    bool lastTopIsLover;
    bool lastTopIsCoins;

    private GameStatus _gameStatus;

    /// <summary>
    /// Local y for the next street. It starts at the canvas bottom edge and grows by each street's
    /// height.
    /// </summary>
    private float createStreetY;
    private float createLoversY;

    private Street lastStreet;
    /// <summary>
    /// Couples created so far. It becomes each couple's index and shrinks the spacing of later
    /// ones.
    /// </summary>
    private int loversCount;

    /// <summary>
    /// Couple that ended the run, flown away by Revive.
    /// </summary>
    private Lovers gameOverLovers;

    #region 属性
    /// <summary>
    /// 最后一块道路的顶部
    /// </summary>
    public float currentStreetTop
    {
        get
        {
            // lastStreet is set by InitStreet in Start, so this is only valid afterwards.
            return lastStreet.top;
        }
    }

    /// <summary>
    /// 当前处于Start界面的情侣
    /// </summary>
    public Lovers currentLovers
    {
        get
        {
            if (loversList.Count == 0) return null;
            return loversList[0];
        }
    }

    /// <summary>
    /// 最后生成的情侣的顶部
    /// </summary>
    public float lastTop
    {
        get
        {
            // With no couple waiting it returns 0, even if the newest object is a coin row. Update
            // then spawns again whenever screenSize.y / 2 is above 0.
            if (loversList.Count == 0)
                return 0;
            if (lastTopIsLover)
                return loversList[loversList.Count - 1].top;
            if (lastTopIsCoins)
                return CoinsList[CoinsList.Count - 1].top;
            return loversList[loversList.Count - 1].top;
        }
    }

    public int score { get; set; }
    /// <summary>
    /// Screen pixels per canvas unit on each axis, set in Start.
    /// </summary>
    public Vector2 lossyScale { get; set; }

    public Vector2 screenSize { get; set; }

    /// <summary>
    /// 游戏状态
    /// </summary>
    public GameStatus gameStatus
    {
        get { return _gameStatus; }
        set
        {
            _gameStatus = value;
            // The top menu shows only in GAME and REVIVE, so status changes must go through this
            // setter and not the field.
            if (value == GameStatus.GAME || value == GameStatus.REVIVE) topMenu.SetActive(true);
            else topMenu.SetActive(false);
        }
    }

    #endregion


    // Use this for initialization
    void Start()
    {
        // The controller must sit on a RectTransform whose rect is the canvas size in local units;
        // the cast throws otherwise.
        RectTransform rectTransform = (RectTransform)transform;

        // 计算屏幕尺寸
        screenSize = new Vector2(rectTransform.rect.width, rectTransform.rect.height);
        // For example, a 1080-pixel-wide screen over a 540-unit canvas gives a scale of 2.
        lossyScale = new Vector2(Screen.width / screenSize.x, Screen.height / screenSize.y);
        // Streets start at the bottom edge, half the canvas height below the centre.
        createStreetY = -screenSize.y / 2;
        createLoversY = firstLoversPositionY;
        // Scaled once here: with the default 20 and a scale of 2, a pass allows 40 units of
        // horizontal gap.
        maxSurvivalDistance *= lossyScale.x;
        
        // 初始化道路
        InitStreet();

        // 创建情侣或者金币
        CreateLoversOrCoin();

        // 开始游戏
        GameManager.instance.OnGameStart();
        // Set through the property so the top menu appears.
        gameStatus = GameStatus.GAME;

        if (GameManager.instance.shouldShowGuide)
        {
            Panel.Open("HelpPanel");
            // Cleared so the help panel opens only on the first game after the flag is set.
            GameManager.instance.shouldShowGuide = false;
        }
        // Gives the player body the animator controller named after the current skin, loaded from
        // Resources/Animators.
        Body.GetComponent<Animator>().runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load("Animators/" + GameManager.instance.playerSkins[GameManager.instance.CurrentSkin].Skin);

    }


    #region 初始化/生产

    /// <summary>
    /// 初始化道路
    /// </summary>
    void InitStreet()
    {
        // Both opening streets come from map 0, which draws random blocks.
        mapIndex = 0;
        // 第一个道路和第二个道路
        for (int i = 0; i < 2; i++)
        {
            CreateStreet();
        }
    }

    /// <summary>
    /// 创建道路
    /// </summary>
    void CreateStreet()
    {
        // 排泄道
        if (isExcessiveStreet)
        {
            // A transition street is placed 20 units lower, overlapping the street below it.
            createStreetY -= 20;
        }
        Street street = Street.Create(streetParent, new Vector3(0, createStreetY));
        // 下一次创建的道路的位置
        if (isExcessiveStreet) // 排泄道
        {
            // The street after a transition starts 60 units lower than height alone would give.
            // From y 500 with height 100, the transition sits at 480 and the next street at 540
            // instead of 600.
            createStreetY += street.height - 40;
        }
        else
        {
            createStreetY += street.height;
        }
        lastStreet = street;

        // Cleared only after Street.Create, because streetPrefab reads the flag during that call.
        isExcessiveStreet = false;
    }

    /// <summary>
    /// 创建情侣或金币
    /// </summary>
    void CreateLoversOrCoin()
    {
        // Random.Range on ints excludes the upper bound, so with LoverToCoinCount 10 the limit is
        // 9 or 10.
        if (loversSinceCoins < Random.Range(LoverToCoinCount - 1, LoverToCoinCount + 1))
        {
            // Counts couples since the last coin row; it is reset to 0 when a row is made.
            loversSinceCoins++;
            // Post-increment: the first couple gets index 0, and loversCount then counts it.
            Lovers lovers = Lovers.Create(loversParent, new Vector3(Random.Range(loversMinX, loversMaxX), createLoversY), loversCount++);
            loversList.Add(lovers);
            // The next y is an offset from the first couple's y, not from the last couple, and it
            // shrinks with each couple down to loversMinDistance. With distance 600, decline 5 and
            // minimum 300, the 10th couple gives 550, and from the 60th on it stays 300.
            createLoversY = firstLoversPositionY + Mathf.Max(loversMinDistance, loversDistance - distanceDecline * loversCount);
            lastTopIsLover = true;
            lastTopIsCoins = false;
        }
        else
        {
            loversSinceCoins = 0;
            Coins coins = CoinSpawns.instance.Create();
            // A coin row uses the same offset but advances neither loversCount nor createLoversY,
            // so the next couple keeps the y already planned.
            coins.transform.position = coins.transform.position.NewY(firstLoversPositionY + Mathf.Max(loversMinDistance, loversDistance - distanceDecline * loversCount));
            CoinsList.Add(coins);
            // Centred at depth 11, keeping the row's Y above.
            coins.gameObject.transform.position = new Vector3(0, coins.transform.position.y, 11f);
            lastTopIsLover = false;
            lastTopIsCoins = true;
        }

    }

    #endregion


    /// <summary>
    /// 刷新
    /// </summary>
    void Update()
    {

        // Every changeStreetSkinTime seconds of game time the next map starts from its first
        // block, with one transition street between.
        if (mapTimer > changeStreetSkinTime)
        {
            mapIndex++;
            mapBlockIndex = 0;
            // The next street built is the transition street.
            isExcessiveStreet = true;
            mapTimer = 0;
            // After the last map the cycle returns to map 0.
            if (mapIndex >= streetPrefabs.Length)
            {
                mapIndex = 0;
            }
        }

        // Game time counts with Time.deltaTime, so pausing stops it and the double speed of REVIVE
        // makes maps change twice as fast in real time.
        mapTimer += Time.deltaTime;

        //更新生成
        // 没有超出屏幕范围
        // 生成道路
        if (currentStreetTop < screenSize.y)
        {
            // At most one street per frame.
            CreateStreet();
        }

        // 生成情侣
        if (lastTop < screenSize.y / 2)
        {
            // 如果最后驻留的情侣已经超出了屏幕，那么就创建一对情侣
            CreateLoversOrCoin();
        }

        // 情侣

        if (currentLovers != null)
        {
            // 玩家遇到了情侣
            if (player.center.y >= currentLovers.center.y)
            {
                // During REVIVE every couple counts as passed. Otherwise the player's centre must
                // be within maxSurvivalDistance of the couple's: 35 units apart passes with a
                // limit of 40.
                if (gameStatus == GameStatus.REVIVE || Mathf.Abs(player.center.x - currentLovers.center.x) < maxSurvivalDistance)
                {
                    // 成功通过了情侣
                    currentLovers.Fly();
                    GameManager.instance.PlaySound("pass", 1);
                    score++;
                    // Ends a revive after reviveCount passes beyond reviveScore, so a revive begun
                    // at 26 with a count of 10 ends at 36. Before any revive reviveScore is 0, so
                    // from score 10 on this only reapplies normal-play settings.
                    if (score >= reviveCount + reviveScore)
                    {
                        gameStatus = GameStatus.GAME;
                        Time.timeScale = 1;

                        reviveLines.SetActive(false);// 复活线取消 

                        player.reviveImage.SetActive(false);

                        // 死亡线恐惧震动停止
                        shake.transform.localPosition = Vector3.zero;
                        shake.Stop();
                    }
                }
                else
                {
                    // Within half the couple's width the player hits it and falls; further out the
                    // player runs past in front of it. Both cases end the run.
                    if (Mathf.Abs(player.center.x - currentLovers.center.x) < currentLovers.width / 2)
                    {
                        // 碰到单个情侣
                        player.Fall();
                        currentLovers.Angry();
                    }
                    else
                    {
                        player.Front();
                    }

                    // Kept so Revive can fly this couple away.
                    gameOverLovers = currentLovers;


                    WillGameOver();
                }

                // Removed in both outcomes, so each couple is judged once and the next one becomes
                // currentLovers.
                loversList.RemoveAt(0);

            }
        }
    }

    /// <summary>
    /// 将要game over
    /// </summary>
    public void WillGameOver()
    {
        // Status is set first, so Move, Lovers and PlayerController stop acting in the same frame.
        gameStatus = GameStatus.GAMEOVER;

        reviveLines.SetActive(false);

        player.reviveImage.SetActive(false);

        player.StopRun();

        player.audioSource.Stop();
        
        GameManager.instance.StopMusic();

        GameManager.instance.UpdateScore(score);


        GameManager.instance.OnGameOver(true);
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause(bool showPanel = false)
    {
        // Saves the scale so Continue restores it, for example 2 during a revive.
        pauseTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        player.audioSource.Pause();

        GameManager.instance.PauseMusic();

        pauseBtn.SetActive(false);
        // Saves the status so Continue returns to it.
        pauseGamestate = gameStatus;
        gameStatus = GameStatus.PAUSE;

        if (showPanel)
        {
            Panel.Open("PausePanel");
        }
    }

    /// <summary>
    /// 继续
    /// </summary>
    public void Continue()
    {
        // Only valid after Pause; without one it would restore a time scale of 0 and the START
        // status, the field defaults.
        Time.timeScale = pauseTimeScale;
        gameStatus = pauseGamestate;

        player.audioSource.Play();
        GameManager.instance.ContinueMusic();

        pauseBtn.SetActive(true);
    }
    
    float pauseTimeScale;
    GameStatus pauseGamestate;

    public Vector3 WorldToCanvasPoint(Vector3 p)
    {
        // Maps a world point through the main camera into this canvas' local coordinates;
        // Street.top uses it.
        return CameraExtension.WorldToCanvasPoint(Camera.main, (RectTransform)transform, p);
    }

    /// <summary>
    /// 重生
    /// </summary>
    public void Revive()
    {
        // The couple that caused the game over is flown away and counted as passed, so a run that
        // ended on 25 points revives at 26.
        if (gameOverLovers != null)
        {
            gameOverLovers.Fly();
            score++;
        }
        // The revive lasts until score reaches reviveScore plus reviveCount.
        reviveScore = score;
        reviveLines.SetActive(true);
        player.reviveImage.SetActive(true);

        // Invoke runs on scaled time and the scale becomes 2 below, so audio resumes after about
        // 0.05 real seconds.
        Invoke("ResetMusic",0.1f);

        player.ContinueRun();
        player.ResetAni();

        // 死亡线恐惧震动开始
        shake.Play();
        // Everything driven by Time.deltaTime runs twice as fast until the revive ends.
        Time.timeScale = 2;
        gameStatus = GameStatus.REVIVE;
    }

    public void ResetMusic()
    {
        GameManager.instance.ContinueMusic();
        player.audioSource.Play();
    }

    private int reviveScore;



    /// <summary>
    /// Couples created since the last coin row.
    /// </summary>
    int loversSinceCoins = 0;
}
