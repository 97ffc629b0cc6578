/*
 * Drives the main menu scene (scene 0) through Play by stepping frames and sending hover, leave
 * and click commands. It then checks button positions, glow and icon scales, page scales,
 * background alpha, the loaded scene and the quit flag. Each test reopens the scene with
 * Play.Open, so nothing carries over between tests. Tests that watch buttons move first wait out
 * the slide-in with 200 frames, while the Play, Quit and Toggle clicks need only two.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// These are the buttons that must all sit at x = 0 after the slide-in and after Back. "Back"
    /// is left out because it rests at x = 1160 while they are shown.
    /// </summary>
    private static readonly string[] Buttons = { "Title", "Play", "Options", "Credits", "Controllers", "Quit" };

    [Fact]
    public void MenuOpensWithButtonsSlidingInAndBackgroundsCyclingForEver()
    {
        // One frame in, Title starts at +1160 and Play at −1160, so the buttons enter from
        // opposite sides.
        Play.Open(0, "frames 1");
        Assert.Equal(1160, Play.Pos("Title").x);
        Assert.Equal(-1160, Play.Pos("Play").x);
        // Each button keeps its own row, below the title's.
        Assert.Equal(100, Play.Pos("Play").y);
        Assert.Equal(-400, Play.Pos("Back").y);
        // With the first frame, that makes 200 frames, enough for every button to finish its slide
        // to x = 0.
        Play.Do("frames 199");
        foreach (string name in Buttons)
        {
            Assert.Equal(0, Play.Pos(name).x, 0.01);
        }
        // Each step of the cycle takes five seconds; the fifth second ends at frame 301.
        Play.Do("frames 101");
        // The order checked is Nightmare, DeepSleep, Lucid and Nightmare again, at frames 301,
        // 601, 901 and 1201, so the cycle has three images and wraps round.
        foreach (string shown in new[] { "Nightmare", "DeepSleep", "Lucid", "Nightmare" })
        {
            Assert.Equal(1, Play.Get<Image>(shown).color.a, 0.02);
            Play.Do("frames 300");
        }
    }

    [Fact]
    public void PointerEnterGrowsTheGlowAndExitShrinksIt()
    {
        // Thirteen frames after the hover the glow reaches full x scale 1, and the same delay
        // after leave brings it back to 0.
        Play.Open(0, "frames 200; hover Play; frames 13");
        Transform glow = GameObject.Find("Play").transform.FindChild("Glow");
        Assert.Equal(1, glow.localScale.x, 0.001);
        Play.Do("leave Play; frames 13");
        Assert.Equal(0, glow.localScale.x, 0.001);
    }

    [Theory]
    [InlineData("Options", "OptionsMenu")]
    [InlineData("Controllers", "ControllersMenu")]
    [InlineData("Credits", "CreditsMenu")]
    public void APageButtonSendsTheButtonsRightBringsBackInThenOpensThePage(string button, string page)
    {
        // 42 frames after the click, the menu buttons are off at 1160 and Back has come in to 0,
        // but the page still has y scale 0. Another 31 frames, 73 in all, open it to 1.
        Play.Open(0, "frames 200; click " + button + "; frames 42");
        Assert.Equal(1160, Play.Pos("Play").x, 0.01);
        Assert.Equal(0, Play.Pos("Back").x, 0.01);
        Assert.Equal(0, GameObject.Find(page).transform.localScale.y, 0.001);
        Play.Do("frames 31");
        Assert.Equal(1, GameObject.Find(page).transform.localScale.y, 0.001);
    }

    [Fact]
    public void BackSendsBackAwayCollapsesThePageAndBringsTheButtonsBack()
    {
        // The page is given 80 frames, more than the 73 it needs to open. 43 frames after Back,
        // Back is at 1160, the page's y scale is 0 and every menu button is at x = 0.
        Play.Open(0, "frames 200; click Options; frames 80; click Back; frames 43");
        Assert.Equal(1160, Play.Pos("Back").x, 0.01);
        Assert.Equal(0, GameObject.Find("OptionsMenu").transform.localScale.y, 0.001);
        foreach (string name in Buttons)
        {
            Assert.Equal(0, Play.Pos(name).x, 0.01);
        }
    }

    [Fact]
    public void PlayLoadsTheLevel()
    {
        // One frame after the click is enough to load scene 1: its Player exists and the menu's
        // MainCanvas is gone.
        Play.Open(0, "frames 2; click Play; frames 1");
        Assert.Equal(1, Host.Scene);
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Null(GameObject.Find("MainCanvas"));
    }

    [Fact]
    public void QuitQuitsAndQuitHackHidesTheQuitButton()
    {
        Play.Open(0, "frames 2; click Quit");
        Assert.True(Host.Quitting);
        // QuitHack is called directly on the MainCanvas controller, and afterwards no object named
        // Quit can be found.
        Play.Get<MainMenuController>("MainCanvas").QuitHack();
        Assert.Null(GameObject.Find("Quit"));
    }

    [Fact]
    public void EachPressFlipsTheToggleAndGrowsOrHidesItsIcon()
    {
        // Each click flips toggled, and 13 frames later the Icon child's x scale follows it: 1
        // when on, 0 when off.
        Play.Open(0, "frames 2; click Toggle; frames 13");
        ToggleButtonController toggle = Play.Get<ToggleButtonController>("Toggle");
        Assert.True(toggle.toggled);
        Assert.Equal(1, toggle.transform.FindChild("Icon").localScale.x, 0.001);
        Play.Do("click Toggle; frames 13");
        Assert.False(toggle.toggled);
        Assert.Equal(0, toggle.transform.FindChild("Icon").localScale.x, 0.001);
    }
}
