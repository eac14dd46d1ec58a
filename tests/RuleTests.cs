/*
 * The player's movement rules are checked through Play: when the player first moves, the single
 * boost per airtime, the stop platform and sliding, and also that finishing keeps a higher unlock
 * and respects the sound setting.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
    static float Y { get { return Play.Player.transform.position.y; } }

    [Fact]
    public void NoMovementBeforeTheFrameTimeBufferFills()
    {
        Play.Start("11");
        // The player stays at y 1.5 for 28 frames in scene 11 and for 18 frames in scene 30, then
        // falls on the next frame.
        for (int i = 0; i < 28; i++) Engine.Frame();
        Assert.Equal(1.5f, Y);
        Engine.Frame();
        Assert.True(Y < 1.5f);

        Play.Start("30");
        for (int i = 0; i < 18; i++) Engine.Frame();
        Assert.Equal(1.5f, Y);
        Engine.Frame();
        Assert.True(Y < 1.5f);
    }

    [Fact]
    public void OneBoostPerAirtimeArmedAtOnceByAJumpAndAfterFiveFramesOffAnEdge()
    {
        Play.Start("11");
        // The run starts, the player jumps 0.2 s later and boosts, then taps again 0.1 s after;
        // only one clip1 sound may be logged.
        Play.Do("wait 1.2", "tap 1000 80", "wait 0.2", "tap 1000 80");
        Assert.Contains("boostbut", Play.Buttons());
        Play.Do("tap 1000 80", "wait 0.1", "tap 1000 80");
        Assert.Single(Play.Log.FindAll(l => l == "sound clip1"));
        Assert.Equal(true, Play.Param("Player", "rocket"));

        Play.Start("11");
        Play.JumpAt(19.5f, 31, 46);
        CharacterController controller = Play.Get<CharacterController>("Player");
        // Frames run until the player is off the ground past x 60, at most 120. A tap right then
        // must not boost, but one 0.1 s later must.
        for (int i = 0; i < 120 && (controller.isGrounded || Play.Player.transform.position.x < 60); i++) Engine.Frame();
        Play.Do("tap 1000 80");
        Assert.DoesNotContain("sound clip1", Play.Log);
        Play.Do("wait 0.1", "tap 1000 80");
        Assert.Contains("sound clip1", Play.Log);
    }

    [Theory]
    [InlineData("1")]
    [InlineData("31")]
    public void StopPlatformHoldsThePlayerUntilATapThatJumpsOff(string scene)
    {
        Play.Start(scene);
        Play.Do("wait 1.2", "tap 1000 80");
        Play.RunTo(19.5f);
        // On the stop platform the player is parented to it and stays still. The tap jumps off,
        // moving over 2 units right and 1 up within 0.2 s, and clears the parent.
        Play.Do("wait 0.1");
        Vector3 stopped = Play.Player.transform.position;
        Play.Do("wait 1");
        Assert.Equal(stopped, Play.Player.transform.position);
        Assert.Equal("Stop platform", Play.Player.transform.parent.gameObject.name);
        Play.Do("tap 1000 80", "wait 0.2");
        Assert.True(Play.Player.transform.position.x > stopped.x + 2 && Y > stopped.y + 1);
        Assert.Null(Play.Player.transform.parent);
    }

    [Fact]
    public void SlideLastsWhileTheFingerIsHeld()
    {
        Play.Start("41");
        Play.Do("wait 1.2", "tap 1000 80", "hold 780 80", "wait 0.5");
        Assert.Equal(1, Play.Param("Player", "sliding"));
        Play.Do("release", "wait 0.1");
        Assert.Equal(0, Play.Param("Player", "sliding"));
    }

    [Fact]
    public void FinishingDoesNotLowerAHigherUnlock()
    {
        // Finishing scene 1 saves 2 to levelunlock1 in LevelTests, so a preset 5 must stay.
        Play.Start("1", "levelunlock1=5");
        Play.ToFinish();
        Assert.Equal(true, Play.Param("Player", "levelfinished"));
        Assert.Equal(5, Play.Pref("levelunlock1"));
    }

    [Fact]
    public void SoundOffSilencesPlaysound()
    {
        Play.Start("1", "soundson=0");
        Play.ToFinish();
        Assert.Equal(true, Play.Param("Player", "levelfinished"));
        Assert.DoesNotContain(Play.Log, l => l.StartsWith("sound"));
    }
}
