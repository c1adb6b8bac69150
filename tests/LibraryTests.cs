using UnityEngine;
using Xunit;

/// <summary>The small libraries: ads, clipboard, analytics, prefs, and the shake.</summary>
public class LibraryTests : GameTest
{
    [Fact]
    public void EzAdsShowsNothingBeforeInitializeThenShowsAndRewardsThroughTheEditorsSource()
    {
        bool rewarded = false, closed = false;
        // EzAds keeps static state between tests, so the flag is cleared to check the calls that
        // come before Initialize.
        EzAds.initialized = false;
        Assert.False(EzAds.IsRewardedVideoReady());
        Assert.False(EzAds.ShowRewardedVideo(() => rewarded = true));
        EzAds.Initialize(null, null);
        Assert.True(EzAds.IsInterstitialReady() && EzAds.IsRewardedVideoReady());
        Assert.True(EzAds.ShowRewardedVideo(() => rewarded = true));
        // In the editor the interstitial comes from a dummy source, and the log line shows it was
        // used.
        Assert.Contains("ShowInterstitial: dummy", Log(() => Assert.True(EzAds.ShowInterstitial(() => closed = true))));
        Assert.True(rewarded && closed);
    }

    [Fact]
    public void EzClipboardKeepsTextAndIgnoresEmptyText()
    {
        EzClipboard.SetText("hello");
        // An empty string is ignored, so the earlier text is kept.
        EzClipboard.SetText("");
        Assert.Equal("hello", EzClipboard.GetText());
    }

    [Fact]
    public void EzAnalyticsSendsEachHit()
    {
        var log = Log(() =>
        {
            EzAnalytics.LogScreen("Home");
            EzAnalytics.LogEvent("Ads", "Interstitial");
        });
        Assert.Contains("Home", log);
        // Logging an event with only a category and an action still records an empty field and a
        // trailing 0.
        Assert.Contains("Ads/Interstitial//0", log);
    }

    [Fact]
    public void EzPrefsKeepsPlainAndEncryptedValues()
    {
        EzPrefs.SetInt("Coin", 7);
        EzPrefs.SetBool("3", true, true);
        Assert.Equal(7, EzPrefs.GetInt("Coin"));
        Assert.True(EzPrefs.GetBool("3", false, true));
        // The encrypted "3" is stored apart from a plain "3", so the plain lookup falls back to
        // false.
        Assert.False(EzPrefs.GetBool("3"));
        Assert.True(EzPrefs.GetBool("4", true, true));
    }

    [Fact]
    public void ShakePingPongsWhenEnabledAndStops()
    {
        var line = new GameObject("Line");
        // The object stays inactive until shakePosition is set, so enabling it starts from -y/2:
        // -5 for a y of 10.
        line.SetActive(false);
        var shake = line.AddComponent<Shake>();
        shake.shakePosition = new Vector3(0, 10);
        line.SetActive(true);
        Assert.Equal(-5, line.transform.localPosition.y);
        Frames(6);
        Assert.Equal(5, line.transform.localPosition.y, 0.1);
        Frames(6);
        Assert.Equal(-5, line.transform.localPosition.y, 0.1);
        var other = new GameObject("Other");
        // This second tween shows that Stop ends only this shake, not every tween.
        iTween.MoveBy(other, iTween.Hash("amount", new Vector3(10, 0), "time", 1f));
        shake.Stop();
        Frames(4);
        Assert.Equal(0, line.transform.localPosition.y);
        Assert.True(other.transform.localPosition.x > 0);
    }
}
