/*
 * The main menu is driven through taps and Play.Press, and the checks cover which GUI button
 * styles are drawn, the camera's stage parameter and the saved toggles.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TitleTapOpensTheStagePickerAndHidesTheTouchSprite()
    {
        Play.Start("MainMenu");
        Assert.True(Play.Get<SpriteRenderer>("Touch to start").enabled);
        // 560 320 is the middle of the 1120 by 640 screen.
        Play.Do("tap 560 320");
        Assert.False(Play.Get<SpriteRenderer>("Touch to start").enabled);
        Assert.Contains("stage6", Play.Buttons());
        Assert.Equal(0, Play.Param("Main Camera", "stage"));
    }

    [Fact]
    public void TogglesFlipTheSavedValueAndTheIcon()
    {
        Play.Start("MainMenu");
        Play.Do("tap 560 320");
        // Each style's digit follows the saved value: pressing s1 saves 0 and draws s0, and
        // pressing s0 saves 1 and draws s1. m0 stays drawn because music is not pressed again.
        Play.Press("s1");
        Assert.Equal(0, Play.Pref("soundson"));
        Play.Press("m1");
        Assert.Equal(0, Play.Pref("musicon"));
        Assert.Contains("s0", Play.Buttons());
        Play.Press("s0");
        Play.Do("wait 0.1");
        Assert.Equal(1, Play.Pref("soundson"));
        Assert.Contains("s1", Play.Buttons());
        Assert.Contains("m0", Play.Buttons());
    }

    [Fact]
    public void StageButtonOpensItsGridAndBackReturns()
    {
        Play.Start("MainMenu");
        Play.Do("tap 560 320");
        Play.Press("stage3");
        Play.Do("wait 0.1");
        Assert.Equal(3, Play.Param("Main Camera", "stage"));
        Assert.DoesNotContain("stage1", Play.Buttons());
        Play.Press("Menu1");
        Play.Do("wait 0.1");
        Assert.Equal(0, Play.Param("Main Camera", "stage"));
        Assert.Contains("stage1", Play.Buttons());
    }

    [Fact]
    public void GridShowsUnlockedCurrentAndLockedLevels()
    {
        // With levelunlock2=3 there are two unlocked entries, then the third as current with scene
        // 13, then locked ones for entries 4 to 10. The tap at 744 418 leaves the menu as it is,
        // and the one at 558 418 loads 13.
        Play.Start("MainMenu", "levelunlock2=3");
        Play.Do("tap 560 320");
        Play.Press("stage2");
        Play.Do("wait 0.1");
        List<string> expected = new List<string> { "Menu1", "textfieldu1", "textfieldu2", "textfield13" };
        for (int k = 4; k <= 10; k++) expected.Add("locked1");
        Assert.Equal(expected, Play.Buttons());
        Play.Do("tap 744 418", "wait 0.1");
        Assert.Equal("MainMenu", Play.Scene);
        Play.Do("tap 558 418");
        Assert.Equal("13", Play.Scene);
    }

    [Fact]
    public void ExitBackKeyAndRate()
    {
        Play.Start("MainMenu");
        Play.Do("tap 560 320");
        Play.Press("rate");
        Assert.Contains("open market://details?id=com.example.herotrainingfull", Play.Log);
        Play.Press("exit");
        Assert.True(Engine.quit);
        // Play.Start clears Engine.quit, so the escape key is checked on its own.
        Play.Start("MainMenu");
        Play.Do("key escape");
        Assert.True(Engine.quit);
    }
}
