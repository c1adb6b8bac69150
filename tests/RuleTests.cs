using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that play rests on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void ARecycledCoupleIsReusedReset()
    {
        var game = Play();
        var first = game.currentLovers;
        // Survive until the couple is passed, wait 60 frames so it flies off and is recycled, then
        // survive until it comes back.
        Survive(game, () => game.score == 1);
        Frames(60);
        Survive(game, () => first.gameObject.activeSelf);
        Assert.NotEqual(0, first.index);
        Assert.Equal(-70, first.boy.localPosition.x);
        Assert.Equal(0, first.boy.localPosition.y);
        Assert.Equal(0, first.boy.transform.Find("Body").localEulerAngles.z);
        float y = first.center.y;
        Frames(10);
        Assert.True(first.center.y < y);
    }

    [Fact]
    public void CouplesFromTheFortiethMoveSidewaysTowardTheMiddleAtAClampedSpeed()
    {
        var game = Play();
        // Index 45 moves 0.75 per frame and index 200 is clamped to 2 per frame, each toward x 0;
        // index 39 is below 40 and never moves.
        var slow = Lovers.Create(game.loversParent, new Vector3(100, 0), 45);
        var fast = Lovers.Create(game.loversParent, new Vector3(-100, 0), 200);
        var early = Lovers.Create(game.loversParent, new Vector3(100, 0), 39);
        Frames(2);
        Assert.Equal(98.5f, slow.center.x, 0.01f);
        Assert.Equal(-96f, fast.center.x, 0.01f);
        Assert.Equal(100f, early.center.x);
        // No movement happens in a paused frame.
        game.Pause();
        Frames(1);
        game.Continue();
        Frames(1);
        Assert.Equal(98.5f, slow.center.x, 0.01f);
        // Create hands back the recycled instance with the new index, so it moves at the clamped 2
        // per frame.
        slow.Recycle();
        Assert.Same(slow, Lovers.Create(game.loversParent, new Vector3(-100, 0), 200));
        Frames(1);
        Assert.Equal(-98f, slow.center.x, 0.01f);
    }

    [Fact]
    public void TheReviveCountdownFiresOnce()
    {
        int fired = 0;
        var node = new GameObject("Time");
        var countdown = node.AddComponent<ReviveTime>();
        countdown.text = node.AddComponent<Text>();
        countdown.time = 2;
        countdown.finishEvent = new UnityEvent();
        countdown.finishEvent.AddListener(() => fired++);
        Frames(1);
        Assert.Equal("2", countdown.text.text);
        // Four seconds at 60 frames each is well past the 2-second countdown and checks that the
        // event is not repeated.
        Frames(60 * 4);
        Assert.Equal(1, fired);
    }

    [Fact]
    public void IntTextReachesItsValueInAboutOneOverChangeSpeedSeconds()
    {
        var node = new GameObject("Number");
        var text = node.AddComponent<Text>();
        var number = node.AddComponent<IntText>();
        number.SetValue(30);
        // After half a second the number is partway, and by 62 frames it has reached 30.
        Frames(30);
        Assert.InRange(int.Parse(text.text), 10, 20);
        Frames(32);
        Assert.Equal("30", text.text);
    }
}
