/*
 * Whole levels are played through Play, and the checks cover what finishing, giving up, falling
 * and dying do to the scene, the saved unlock values and the player; loads are counted by lines in
 * Play.Log.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Each row gives the unlock key, the value it must hold after finishing, and the scene that
    /// nextlevel loads. Play.Pref returns -1 for a missing key, so an unset unlock fails. Scene 30
    /// jumps at 980 96 and the others at 1000 80, and scene 60 has no next level.
    /// </summary>
    [Theory]
    [InlineData("1", "levelunlock1", 2, "2")]
    [InlineData("11", "levelunlock2", 2, "12")]
    [InlineData("21", "levelunlock3", 2, "22")]
    [InlineData("30", "levelunlock3", 11, "31")]
    [InlineData("31", "levelunlock4", 2, "32")]
    [InlineData("41", "levelunlock5", 2, "42")]
    [InlineData("51", "levelunlock6", 2, "52")]
    [InlineData("60", "levelunlock6", 11, null)]
    public void EachControllerPlaysToTheFinish(string scene, string key, int unlock, string next)
    {
        Play.Start(scene);
        if (scene == "30") Play.ToFinish(980, 96); else Play.ToFinish();
        Assert.Equal(true, Play.Param("Player", "levelfinished"));
        Assert.Equal(unlock, Play.Pref(key));
        if (scene == "60") Assert.Equal(new[] { "menu" }, Play.Buttons());
        if (next == null) return;
        Play.Press("nextlevel");
        Play.Do("wait 1.1");
        Assert.Equal(next, Play.Scene);
    }

    [Fact]
    public void GiveUpButtonFadesAndReloadsTheLevel()
    {
        Play.Start("1");
        // The fade is expected 1.5 s after giving up and the reload 0.6 s later, which makes two
        // loads of scene 1 in the log.
        Play.Do("wait 1.2", "tap 1000 80", "wait 0.1");
        Play.Press("suicidebut");
        Assert.False(Play.Get<SpriteRenderer>("Player").enabled);
        Assert.Contains("Death", Play.Log);
        Play.Do("wait 1.5");
        Assert.Equal(true, Play.Param("Fade", "fadeout"));
        Play.Do("wait 0.6");
        Assert.Equal(2, Play.Log.FindAll(l => l == "loaded scene 1").Count);
        Assert.True(Play.Get<SpriteRenderer>("Player").enabled);
    }

    [Fact]
    public void FallingIntoTheGapReloadsTheLevel()
    {
        Play.Start("11");
        // Jumps stop after x 46, so the run falls into the next gap.
        Play.JumpAt(19.5f, 31, 46);
        Play.RunTo(64);
        Play.Do("wait 0.3");
        Assert.Contains("FD", Play.Log);
        Play.Do("wait 1");
        Assert.Equal(2, Play.Log.FindAll(l => l == "loaded scene 11").Count);
    }

    [Fact]
    public void MouseControllerDeathPutsThePlayerBackAndRestartsEnemies()
    {
        Play.Start("30");
        Play.Do("tap 980 96");
        Play.RunTo(37);
        Assert.False(Play.Get<Collider>("Nail").enabled);
        Play.Do("tap 100 96");
        Assert.False(Play.Get<Collider>("Barrel").enabled);
        foreach (float x in new[] { 46, 58 })
        {
            Play.RunTo(x);
            Play.Do("tap 980 96");
        }
        // This runs up to 180 frames, stopping once Death is logged. A single loaded line
        // afterwards means the death restored the level without reloading the scene.
        for (int i = 0; i < 180 && !Play.Log.Contains("Death"); i++) Engine.Frame();
        Assert.Equal(new Vector3(2, 6, 0), Play.Player.transform.position);
        Assert.True(Play.Get<Collider>("Nail").enabled);
        Assert.Equal(new Vector3(35.5f, 0.5f, 0), Play.Find("Nail").transform.position);
        Assert.True(Play.Get<Collider>("Barrel").enabled);
        Assert.Single(Play.Log.FindAll(l => l.StartsWith("loaded")));
    }

    [Fact]
    public void LaserZapsLayer11OnlyForPlayerMovement2AndAnyLayerForPlayerMovement6()
    {
        // The same tap at the left of the screen disables only the Barrel in scene 11, but it also
        // disables the Nail in scene 41.
        Play.Start("11");
        Play.JumpAt(19.5f);
        Play.RunTo(30);
        Play.Do("tap 100 80");
        Assert.True(Play.Get<Collider>("Nail").enabled);
        Assert.False(Play.Get<Collider>("Barrel").enabled);
        Assert.Equal(1, Play.Param("Barrel", "zapped"));
        Assert.True(Play.Get<LineRenderer>("Player").enabled);

        Play.Start("41");
        Play.JumpAt(19.5f);
        Play.RunTo(30);
        Play.Do("tap 100 80");
        Assert.False(Play.Get<Collider>("Nail").enabled);
        Assert.Equal(1, Play.Param("Nail", "Death"));
    }
}
