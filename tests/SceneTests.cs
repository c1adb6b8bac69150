/*
 * Drives the game's scenes with simulated keys, touches, clicks and frame steps, then checks what
 * they show: home, help, shop, steering, scoring, coins, street scrolling, game over, pause and
 * the ad revive. Each test reaches a scene through helpers inherited from GameTest and reads its
 * state through GameController, GameManager and objects found in the scene. Input set on the Input
 * fields is cleared after the frames meant to see it, so later frames in the same test get no held
 * key or touch.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Status = GameController.GameStatus;

/// <summary>What the game does, through the scenes the program builds.</summary>
public class SceneTests : GameTest
{
    [Fact]
    public void SplashGoesHomeKeepingTheGameManager()
    {
        // Captured before ToHome so the check proves the same GameManager instance survives the
        // scene change, not merely that one exists.
        var manager = GameManager.instance;
        ToHome();
        Assert.Equal("Home", scene);
        Assert.True(manager != null && manager == GameManager.instance);
    }

    [Fact]
    public void BackQuitsFromHome()
    {
        ToHome();
        Input.keysDown.Add(KeyCode.Escape);
        Frames(1);
        // Clearing after one frame keeps the Escape press from carrying into later frames.
        Input.keysDown.Clear();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void HelpOpensAndClosesAndShowsByItselfOnTheFirstRunOnly()
    {
        ToHome();
        Click("HelpButton");
        Assert.True(Active("HelpPanel"));
        Click("CloseHelpButton");
        Assert.False(Active("HelpPanel"));
        // The first Play shows the help panel without a click. After GameOver, a second Play does
        // not show it, which ties the automatic showing to the first run.
        Click("PlayButton");
        Frames(1);
        Assert.True(Active("HelpPanel"));
        GameManager.instance.GameOver();
        Click("PlayButton");
        Frames(1);
        Assert.False(Active("HelpPanel"));
    }

    [Fact]
    public void ShopListsTheSkinsByNameLockedUnlessUnlocked()
    {
        // Unlocks the skin stored under "1" before the shop opens. The expected list then has only
        // the middle item's UnLock object inactive, so an active UnLock object marks a locked
        // skin.
        EzPrefs.SetBool("1", true, true);
        ToHome();
        Click("ShopButton");
        Frames(2);
        var items = Object.FindObjectsOfType<PlayerSkinItem>();
        Assert.Equal(new[] { "Runner", "Ninja", "Robot" }, items.Select(i => i.NameText.GetComponent<Text>().text));
        Assert.Equal(new[] { true, false, true }, items.Select(i => i.transform.Find("UnLock").gameObject.activeSelf));
        Assert.Equal("Ninja", items[1].transform.Find("Skin").GetComponent<Animator>().runtimeAnimatorController.name);
        // Unlocking "0" and calling Lock on the first item refreshes it. Its UnLock object turns
        // inactive and its skin sprite gets the Sprites/Default shader.
        EzPrefs.SetBool("0", true, true);
        items[0].Lock();
        Assert.False(items[0].transform.Find("UnLock").gameObject.activeSelf);
        Assert.Equal("Sprites/Default", items[0].transform.Find("Skin").GetComponent<SpriteRenderer>().material.shader.name);
        // A key with no entry shows the key itself as the text.
        items[0].NameText.key = "NoSuchKey";
        Assert.Equal("NoSuchKey", items[0].NameText.GetComponent<Text>().text);
    }

    [Fact]
    public void PlayStartsARun()
    {
        var game = Play();
        Assert.Equal(Status.GAME, game.gameStatus);
        Assert.True(game.topMenu.activeSelf);
        Assert.True(game.streetParent.childCount >= 2);
        Assert.NotNull(game.currentLovers);
        Assert.Equal("Runner", game.Body.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.True(GameManager.instance.musicSource.isPlaying);
    }

    /// <summary>
    /// Makes a one-finger horizontal drag at y 900. It sends a Began touch at x 500 and a Moved
    /// touch at 500 plus dx, each for one frame, then leaves no touches.
    /// </summary>
    static void Drag(float dx)
    {
        foreach (var (phase, x) in new[] { (TouchPhase.Began, 500f), (TouchPhase.Moved, 500 + dx) })
        {
            Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, 900) } };
            Frames(1);
        }
        Input.touches = new Touch[0];
    }

    [Fact]
    public void DragSteersTheRunnerOnlyWhilePlaying()
    {
        var game = Play();
        Drag(100);
        // A drag of 100 moves the runner's center to x 50, while y stays at -300.
        Assert.Equal(50, game.player.center.x);
        Assert.Equal(-300, game.player.center.y);
        // After Pause the same drag leaves x at 50.
        game.Pause();
        Drag(100);
        Assert.Equal(50, game.player.center.x);
    }

    [Fact]
    public void PassingBetweenACoupleScoresAndItFliesAway()
    {
        var game = Play();
        var couple = game.currentLovers;
        // Waits for the first pass. currentLovers must then be a new couple, and 60 frames later
        // the passed one is inactive.
        Survive(game, () => game.score == 1);
        Assert.Equal("pass", GameManager.instance.soundSource.clip.name);
        Assert.NotEqual(couple, game.currentLovers);
        Frames(60);
        Assert.False(couple.gameObject.activeSelf);
    }

    /// <summary>
    /// Offset 60 from the couple's center hits it, so the runner falls and the girl turns angry.
    /// Offset 150 misses it and plays front, with no anger. Both cases end the run and show the
    /// revive panel.
    /// </summary>
    [Theory]
    [InlineData(60, "fall")]
    [InlineData(150, "front")]
    public void AHitOrAMissEndsTheRun(float offset, string animation)
    {
        var game = Play();
        var couple = game.currentLovers;
        // Pins the runner at the offset for up to 600 frames, stopping once the status leaves
        // GAME.
        for (int i = 0; i < 600 && game.gameStatus == Status.GAME; i++)
        {
            game.player.localPosition = new Vector3(couple.center.x + offset, -300);
            Frames(1);
        }
        Assert.Equal(Status.GAMEOVER, game.gameStatus);
        Assert.True(game.Body.GetComponent<Animator>().GetBool(animation));
        Assert.Equal(animation == "fall", couple.girl.transform.Find("Body").GetComponent<Animator>().GetBool("angry"));
        Assert.True(Active("RevivePanel"));
    }

    /// <summary>
    /// Names the active streets from lowest to highest local y, joined by spaces, so a substring
    /// check can test which streets sit next to each other in order.
    /// </summary>
    static string Streets(GameController game) => string.Join(" ", Enumerable.Range(0, game.streetParent.childCount)
        .Select(game.streetParent.GetChild).Where(t => t.gameObject.activeSelf).OrderBy(t => t.localPosition.y).Select(t => t.name));

    [Fact]
    public void StreetsScrollFromThePoolAndTheNextMapFollowsATransitionStreet()
    {
        var game = Play();
        // Waits up to 3000 frames for a Transition street directly followed by Map1Block0 and
        // Map1Block1. No Map1 street may come before that transition.
        Survive(game, () => Streets(game).Contains("Transition Map1Block0 Map1Block1"), 3000);
        Assert.DoesNotContain("Map1", Streets(game).Split("Transition")[0]);
        // The pool must stay at 3 to 10 children after all those streets have scrolled.
        Assert.InRange(game.streetParent.childCount, 3, 10);
        Survive(game, () => Streets(game).Contains("Transition Map0"), 3000);
    }

    [Fact]
    public void TouchingACoinRowCountsACoin()
    {
        var game = Play();
        Survive(game, () => Object.FindObjectOfType<Coins>() != null);
        // The first coin row spawns above the first couple, and no coin is counted before a score
        // of 8.
        Assert.True(Object.FindObjectOfType<Coins>().transform.position.y > game.firstLoversPositionY);
        Survive(game, () => GameManager.instance.Coin > 0);
        Assert.True(game.score >= 8);
        Assert.Equal(GameManager.instance.Coin, GameManager.instance.CurrentGameGetCoin);
        Assert.Equal("coin", GameManager.instance.soundSource.clip.name);
        Assert.True(Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == "Particle_coin").isPlaying);
        // One frame after the pickup the effect image is mostly opaque. After 70 more it is fully
        // faded and CoinText shows the total.
        Frames(1);
        Assert.True(game.player.ImageCoinEffect.GetComponent<Image>().color.a > 0.5f);
        Frames(70);
        Assert.Equal(GameManager.instance.Coin.ToString(), Object.FindObjectsOfType<Text>().Single(t => t.name == "CoinText").text);
        Assert.Equal(0, game.player.ImageCoinEffect.GetComponent<Image>().color.a);
    }

    [Fact]
    public void PauseAndContinueRestoreTheReviveSpeed()
    {
        var game = Play();
        // Continue from a pause taken during the ad revive must return to REVIVE at time scale 2,
        // not to GAME at 1.
        Die(game);
        Click("AdButton");
        Click("PauseButton");
        Assert.True(Active("PausePanel"));
        Assert.Equal(Status.PAUSE, game.gameStatus);
        Assert.Equal(0, Time.timeScale);
        Assert.False(GameManager.instance.musicSource.isPlaying);
        Click("ContinueButton");
        Assert.False(Active("PausePanel"));
        Assert.Equal(Status.REVIVE, game.gameStatus);
        Assert.Equal(2, Time.timeScale);
        Assert.True(game.pauseBtn.activeSelf);
    }

    [Fact]
    public void TheReviveCountdownEndsTheGameKeepingTheBestScore()
    {
        var game = Play();
        Survive(game, () => game.score == 2);
        Die(game);
        // After 240 frames the Game scene is still open. Eighty more return Home with the time
        // scale reset to 1.
        Frames(60 * 4);
        Assert.Equal("Game", scene);
        Frames(80);
        Assert.Equal("Home", scene);
        Assert.Equal(1, Time.timeScale);
        // Reporting a lower score of 1 keeps the stored best of 2.
        GameManager.instance.UpdateScore(1);
        Assert.Equal(2, EzPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void TheAdRevivesAtDoubleSpeedUntilTenCouplesPassAndOnlyOnce()
    {
        var game = Play();
        Die(game);
        Click("AdButton");
        Assert.False(Active("RevivePanel"));
        Assert.Equal(Status.REVIVE, game.gameStatus);
        Assert.Equal(2, Time.timeScale);
        Assert.Equal(1, game.score);
        Assert.True(game.reviveLines.activeSelf);
        // The revive lasts until the score goes from 1 to 11, ten couples. Then speed returns to 1
        // and the lines hide.
        for (int i = 0; i < 4000 && game.gameStatus == Status.REVIVE; i++) Frames(1);
        Assert.Equal(11, game.score);
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.reviveLines.activeSelf);
        // A second death goes straight Home, so the revive is not offered again.
        Die(game);
        Assert.Equal("Home", scene);
    }
}
