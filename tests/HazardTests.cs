/*
 * Scenes are played through Play, and the hazards are checked: the shooters and their bullets, the
 * nails, the spikes, the barrel, the door button, the captions and the projectile. Each test
 * begins with Play.Start, which gives it a fresh prefs file and log. Time is advanced with wait
 * commands or Play.JumpAt and Play.RunTo, and messages such as Restart, Jumped and Zapped are sent
 * straight to objects. The asserts read positions, enabled colliders and renderers, Animator
 * parameters through Play.Param, and lines in Play.Log.
 */
using UnityEngine;
using Xunit;

public class HazardTests
{
    /// <summary>
    /// Only active objects named Bullet are counted, so a bullet that is removed or deactivated
    /// drops out of the count.
    /// </summary>
    static int Bullets() { return Engine.objects.FindAll(o => o.name == "Bullet" && o.active).Count; }

    [Fact]
    public void ShootersFireEveryCycleStopWhenKilledAndRestartOnce()
    {
        // In scene 1, three bullets exist by 6.1 s. After Restart, one more appears within 3 s,
        // giving 4. After Jumped, no bullet appears for 3 s and the shooter drops below -40.
        Play.Start("1");
        Play.Do("wait 6.1");
        Assert.Equal(3, Bullets());
        Play.Find("Shooter").SendMessage("Restart", Play.Player);
        Play.Do("wait 3");
        Assert.Equal(4, Bullets());
        Play.Find("Shooter").SendMessage("Jumped", Play.Player);
        Play.Do("wait 3");
        Assert.Equal(4, Bullets());
        Assert.True(Play.Find("Shooter").transform.position.y < -40);
        // Restart puts the shooter back at y 0.5, and a bullet appears within 0.1 s, giving 5.
        // After Zapped its collider is off, and 6 s pass with no new bullet.
        Play.Find("Shooter").SendMessage("Restart", Play.Player);
        Play.Do("wait 0.1");
        Assert.Equal(5, Bullets());
        Assert.Equal(0.5f, Play.Find("Shooter").transform.position.y);
        Play.Find("Shooter").SendMessage("Zapped", Play.Player);
        Assert.False(Play.Get<Collider>("Shooter").enabled);
        Play.Do("wait 6");
        Assert.Equal(5, Bullets());

        // In scene 30 the shooter is jumped on at 0.5 s and the player restarts at 0.9 s; 3.5 s
        // later three bullets are expected.
        Play.Start("30");
        Play.Do("wait 0.5");
        Play.Find("Shooter").SendMessage("Jumped", Play.Player);
        Play.Do("wait 0.4");
        Play.Player.SendMessage("Restart");
        Play.Do("wait 3.5");
        Assert.Equal(3, Bullets());

        // The menu's enemy has two bullets out by 3.1 s and a third within 2 s of its Restart,
        // then fires none in the 6 s after Zapped.
        Play.Start("MainMenu");
        Play.Do("wait 3.1");
        Assert.Equal(2, Bullets());
        Play.Do("wait 1.4");
        Play.Find("Menu enemy").SendMessage("Restart", Play.Player);
        Play.Do("wait 2");
        Assert.Equal(3, Bullets());
        Play.Find("Menu enemy").SendMessage("Zapped", Play.Player);
        Play.Do("wait 6");
        Assert.Equal(3, Bullets());

        // The last jump here is at 78, while the bullet test below jumps at 76 and dies. By x 101
        // the shooter must fall below -10 and add no bullet in the next 3 s.
        Play.Start("12");
        Play.JumpAt(19.5f, 31, 46, 58, 78);
        Play.RunTo(101);
        int fired = Bullets();
        Play.Do("wait 3");
        Assert.True(Play.Find("Shooter").transform.position.y < -10);
        Assert.Equal(fired, Bullets());
    }

    [Fact]
    public void BulletFliesLeftBouncesOffTheFinishGoesAfter20sAndKillsThePlayerInScene12()
    {
        Play.Start("1");
        Play.Do("wait 0.2");
        // Find returns the first active Bullet, so the first one fired is tracked here, and it
        // must be gone from Engine.objects 20.5 s after the start.
        GameObject bullet = Play.Find("Bullet");
        Assert.True(bullet.transform.position.x < 116.5f && bullet.transform.position.y < 2.2f);
        Play.Do("wait 0.3");
        Assert.True(bullet.transform.position.x > 111 && bullet.transform.position.y > 2.2f);
        Play.Do("wait 20");
        Assert.DoesNotContain(bullet, Engine.objects);

        // The log must then hold two loads of scene 12, one from Play.Start and one reload.
        Play.Start("12");
        Play.JumpAt(19.5f, 31, 46, 58, 76);
        Play.RunTo(83);
        Play.Do("wait 0.2");
        Assert.Single(Play.Log.FindAll(l => l == "Death"));
        Assert.False(Play.Get<SpriteRenderer>("Player").enabled);
        Play.Do("wait 2");
        Assert.Equal(2, Play.Log.FindAll(l => l == "loaded scene 12").Count);
    }

    [Fact]
    public void NailHazardsAndBarrelDieAndComeBack()
    {
        // Only the first jump is taken, so the run to x 37 meets the nail.
        Play.Start("11");
        Play.JumpAt(19.5f);
        Play.RunTo(37);
        Assert.Equal(2, Play.Param("Nail", "Death"));
        Assert.False(Play.Get<Collider>("Nail - low").enabled);
        Assert.True(Play.Find("Nail").transform.position.y < 0);
        Play.Find("Barrel").SendMessage("Zapped", Play.Player);
        // A player Restart resets every hazard at once, so the asserts after it need no wait.
        Play.Player.SendMessage("Restart");
        Assert.Equal(0, Play.Param("Nail", "Death"));
        Assert.True(Play.Get<Collider>("Nail - low").enabled);
        Assert.Equal(new Vector3(35.5f, 0.5f, 0), Play.Find("Nail").transform.position);
        Assert.True(Play.Get<Collider>("Barrel").enabled);
        Assert.Equal(0, Play.Param("Barrel", "zapped"));

        // The player is placed at x 78 before the start tap, so the run reaches the spikes
        // directly.
        Play.Start("41");
        Play.Player.transform.position = new Vector3(78, 1, 0);
        Play.Do("wait 1.2", "tap 1000 80", "wait 0.3");
        Assert.Equal(1, Play.Param("Spikes", "Death"));
        Assert.False(Play.Get<Collider>("Spikes").enabled);
        Play.Find("Spikes").SendMessage("Jumped", Play.Player);
        Assert.Equal(2, Play.Param("Spikes", "Death"));
        Assert.Equal(0.5f, Play.Find("Spikes").transform.position.y);
        Play.Player.SendMessage("Restart");
        Assert.True(Play.Get<Collider>("Spikes").enabled);
        Assert.True(Play.Get<Collider>("Nail - low").enabled);
    }

    [Fact]
    public void DoorButtonOpensOnATapAndARestartClosesIt()
    {
        Play.Start("21");
        // A player Restart closes the door, and the same tap opens it again.
        Play.Do("tap 800 560");
        Assert.Contains("sound door", Play.Log);
        Assert.Contains("OPEN SESAME", Play.Log);
        Assert.Equal(true, Play.Param("Door", "Open"));
        Assert.Equal(true, Play.Param("Button", "buttonpressed"));
        Play.Player.SendMessage("Restart");
        Assert.Equal(false, Play.Param("Door", "Open"));
        Play.Do("tap 800 560");
        Assert.Equal(true, Play.Param("Door", "Open"));
    }

    [Fact]
    public void CaptionsComeInOrderTwoSecondsApart()
    {
        Play.Start("1");
        // There are seven texts, the last one empty. With the 1.9 s start and 2 s steps they are
        // read at 3.9 s, 5.9 s and so on up to 15.9 s, where the speech is blank.
        string[] expected = { "Tap to Start", "Tap to Jump", "In the air, tap again \n to use thrusters!", "You can only use \n thrusters once", "but you can also \n use them if falling", "Good luck!", "" };
        Play.Do("wait 1.9");
        Assert.Equal("", Play.Get<GUIText>("Speech").text);
        foreach (string caption in expected)
        {
            Play.Do("wait 2");
            Assert.Equal(caption, Play.Get<GUIText>("Speech").text);
        }
    }

    [Fact]
    public void ProjectileStopKnocksItAway()
    {
        Play.Start("1");
        Vector3 before = Play.Find("Projectile").transform.position;
        Play.Find("Projectile").SendMessage("Stop");
        Play.Do("wait 1");
        Vector3 moved = Play.Find("Projectile").transform.position - before;
        // The squared move in the x-y plane must lie between 10 and 12, about 3.16 to 3.46 units
        // in 1 s.
        Assert.InRange(moved.x * moved.x + moved.y * moved.y, 10, 12);
        Assert.Equal(0, moved.z);
    }
}
