/*
 * Holds the state that lasts across scenes. It is built in Splash and kept by DontDestroyOnLoad,
 * and in Awake it sets the static instance, starts the ads and loads the saved coin count. Coins
 * and the best score are written through EzPrefs on every change, and changeCoinEvent tells
 * listeners when coins change. A round begins with OnGameStart and ends with OnGameOver, which
 * either opens RevivePanel once in that round or calls GameOver; GameOver resets the time scale
 * and streets and loads Home.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏管理 跨场景保留
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    /// <summary>
    /// 金币变化
    /// </summary>
    public UnityEvent changeCoinEvent = new UnityEvent();

    /// <summary>
    /// 背景音乐
    /// </summary>
    public AudioSource musicSource;

    /// <summary>
    /// 音效
    /// </summary>
    public AudioSource soundSource;

    /// <summary>
    /// 皮肤列表 Skin 是 Resources/Animators 下的动画控制器名
    /// </summary>
    public PlayerSkinData[] playerSkins = new PlayerSkinData[]
    {
        new PlayerSkinData { ID = 0, Skin = "Runner", Price = 0, Name = "Runner" },
        new PlayerSkinData { ID = 1, Skin = "Ninja", Price = 100, Name = "Ninja" },
        new PlayerSkinData { ID = 2, Skin = "Robot", Price = 200, Name = "Robot" }
    };

    /// <summary>
    /// 当前皮肤
    /// </summary>
    public int CurrentSkin = 0;

    /// <summary>
    /// 金币
    /// </summary>
    public int Coin { get; private set; }

    /// <summary>
    /// 本局获得的金币
    /// </summary>
    public int CurrentGameGetCoin { get; set; }

    /// <summary>
    /// 第一局显示帮助
    /// </summary>
    public bool shouldShowGuide
    {
        get { return EzPrefs.GetBool("ShouldShowGuide", true); }
        set { EzPrefs.SetBool("ShouldShowGuide", value); }
    }

    /// <summary>
    /// 本局已提供过复活
    /// </summary>
    private bool reviveOffered;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        EzAds.Initialize(null, null);
        Coin = EzPrefs.GetInt("Coin");
    }

    void OnApplicationPause(bool paused)
    {
        if (paused) EzAds.OnPause();
        else EzAds.OnResume();
    }

    /// <summary>
    /// 获得金币
    /// </summary>
    public void GainCoins(int count, string from)
    {
        // The count is added as given, so a negative count lowers the total. The new total is
        // saved before listeners are told.
        Coin += count;
        EzPrefs.SetInt("Coin", Coin);
        changeCoinEvent.Invoke();
        EzAnalytics.LogEvent("Coin", "Gain", from, count);
    }

    /// <summary>
    /// 播放 Resources/Sounds 下的音效
    /// </summary>
    public void PlaySound(string name, float volume)
    {
        // The clip is loaded from Resources by name on every call.
        soundSource.PlayOneShot((AudioClip)Resources.Load("Sounds/" + name), volume);
    }

    public void OnGameStart()
    {
        CurrentGameGetCoin = 0;
        // Clearing this here gives each round its single revive offer.
        reviveOffered = false;
        musicSource.Play();
    }

    public void StopMusic()
    {
        musicSource.Stop();
    }

    public void PauseMusic()
    {
        musicSource.Pause();
    }

    public void ContinueMusic()
    {
        musicSource.UnPause();
    }

    /// <summary>
    /// 保存最高分
    /// </summary>
    public void UpdateScore(int score)
    {
        if (score > EzPrefs.GetInt("BestScore")) EzPrefs.SetInt("BestScore", score);
    }

    /// <summary>
    /// 一局只提供一次复活 需要有激励视频
    /// </summary>
    public void OnGameOver(bool canRevive)
    {
        if (canRevive && !reviveOffered && EzAds.IsRewardedVideoReady())
        {
            // This is set before the panel opens, so a second game over in the same round goes
            // straight to GameOver.
            reviveOffered = true;
            Panel.Open("RevivePanel");
        }
        else
        {
            GameOver();
        }
    }

    /// <summary>
    /// 结束 回到主页
    /// </summary>
    public void GameOver()
    {
        // Time scale goes back to 1 first, so Home does not run at whatever speed the game left
        // behind.
        Time.timeScale = 1;
        Street.Clear();
        SceneManager.LoadScene("Home");
    }
}
