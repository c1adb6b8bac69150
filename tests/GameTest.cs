using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a freshly loaded Splash, as the program starts.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        if (GameManager.instance != null) Object.Destroy(GameManager.instance.gameObject);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.quitRequested = false;
        Random.InitState(1);
        Scenes.Register();
        SceneManager.LoadScene("Splash");
    }

    protected static string scene => SceneManager.GetActiveScene().name;

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++) PlayerLoop.Step(1 / 60f);
    }

    protected static void Click(string name) => Object.FindObjectsOfType<Button>().First(b => b.name == name).onClick.Invoke();

    protected static bool Active(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.name == name);

    protected static void ToHome()
    {
        Frames(60);
        Object.FindObjectOfType<SplashController>().OnSplashComplete();
    }

    /// <summary>Home, Play, and the help that the first run shows closed.</summary>
    protected static GameController Play()
    {
        ToHome();
        Click("PlayButton");
        Frames(1);
        Click("CloseHelpButton");
        return GameController.GetInstance();
    }

    /// <summary>Keeps the runner under the next couple until the condition holds.</summary>
    protected static void Survive(GameController game, System.Func<bool> until, int maxFrames = 4000)
    {
        for (int i = 0; i < maxFrames && !until(); i++)
        {
            if (game.currentLovers != null) game.player.localPosition = new Vector3(game.currentLovers.center.x, -300);
            Frames(1);
        }
        Assert.True(until());
    }

    /// <summary>Steers the runner wide of the next couple until the run ends.</summary>
    protected static void Die(GameController game)
    {
        for (int i = 0; i < 600 && game.gameStatus != GameController.GameStatus.GAMEOVER; i++)
        {
            game.player.localPosition = new Vector3(game.currentLovers.center.x + 150, -300);
            Frames(1);
        }
    }

    protected static string Log(System.Action action)
    {
        var console = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return log.ToString();
    }
}
