/*
 * Drives the menu, map-select and stage-select screens through Play, which copies the resources to
 * a temporary folder and writes the given key=value progress as the prefs file before the host
 * starts at a scene. Each test sends commands such as tap, key, swipe and show, then checks the
 * printed scene dump, saved PlayerPrefs ints or the FB event log. The event log is cleared each
 * time a Play is built.
 */
using Facebook.Unity;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// With no saved progress, starting seeds maplevel, map_id and 1level to 1, yet Continue stays
    /// disabled and tapping it keeps MainMenu.
    /// </summary>
    [Fact]
    public void FirstLaunchSeedsProgressAndContinueIsDisabled()
    {
        using Play play = new Play().Start();

        Assert.Contains("sprite=Continue_Disabled", play.Run("show Continue"));
        Assert.Contains("scene: MainMenu", play.Run("tap Continue|show"));
        Assert.Equal(1, play.Pref("maplevel"));
        Assert.Equal(1, play.Pref("map_id"));
        Assert.Equal(1, play.Pref("1level"));
    }

    /// <summary>
    /// Levels 3 and 4 sit on either side of where a resumed level switches from LevelTutorial to
    /// GameScene.
    /// </summary>
    [Theory]
    [InlineData(3, "LevelTutorial")]
    [InlineData(4, "GameScene")]
    public void ContinueResumesTheSavedLevel(int level, string scene)
    {
        using Play play = new Play("map_id=1", "stage_id=1", "1current=" + level, "1level=4", "maplevel=1", "map_continue=1").Start();

        string shown = play.Run("tap Continue|show");

        Assert.Contains("scene: " + scene, shown);
        // The label shows the resumed level, which comes from 1current, not from 1level.
        Assert.Contains("LevelLabel: " + level, shown);
    }

    [Fact]
    public void ContinuePressedLeftAndReleasedDoesNothing()
    {
        using Play play = new Play("map_id=1", "stage_id=1", "1current=2", "1level=2", "maplevel=1", "map_continue=1").Start();

        // The pointer leaves the button before release, so the press must not count and MainMenu
        // stays loaded.
        Assert.Contains("scene: MainMenu", play.Run("down Continue|exit Continue|up Continue|show"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        using Play play = new Play().Start();

        play.Run("tap Quit");

        Assert.True(Engine.QuitRequested);
    }

    /// <summary>
    /// Each row gives start scene, command, expected scene and the name logged in the Last Activity
    /// event; only the MainMenu row logs a name that differs from the loaded scene.
    /// </summary>
    [Theory]
    [InlineData("MainMenu", "tap LevelSelect", "LevelSelect_Simple", "LevelSelect")]
    [InlineData("LevelSelect_Simple", "key Escape", "MainMenu", "MainMenu")]
    [InlineData("StageSelect", "key Escape", "LevelSelect_Simple", "LevelSelect_Simple")]
    [InlineData("GameScene", "key Escape", "StageSelect", "StageSelect")]
    public void ScreensOpenAndGoBack(string from, string command, string to, string logged)
    {
        using Play play = new Play("map_id=1", "stage_id=1", "1current=4", "1level=4", "maplevel=1").Start(from);

        // The trailing newline anchors the scene name, so a longer name that merely starts with
        // the expected one fails.
        Assert.Contains("scene: " + to + "\n", play.Run(command + "|show"));
        Assert.Contains("Last Activity 1 Scene=" + logged, FB.Events);
    }

    [Fact]
    public void WithNoSavedMapLevelTheFirstMapIsOpen()
    {
        using Play play = new Play().Start("LevelSelect_Simple");

        // With maplevel missing, Map1 is open with 0 / 0 stars and the Current marker, and
        // maplevel is written as 1.
        Assert.Contains("Map1 sprite=Map1 interactable=true\n  Map1Stars text=\"0 / 0\"\n  Current sprite", play.Run("show Map1"));
        Assert.Equal(1, play.Pref("maplevel"));
    }

    [Fact]
    public void LockedMapCannotBeOpenedAndAnOpenOneOpensItsStages()
    {
        using Play play = new Play("map_id=1", "1level=5", "2level=1", "maplevel=2", "StarLevel11=3", "1countstage=4").Start("LevelSelect_Simple");

        // StarLevel11=3 gives three earned stars; the 12 matches 1countstage=4 times three stars.
        // Map1 is not current, since maplevel=2.
        Assert.Contains("Map1 sprite=Map1 interactable=true\n  Map1Stars text=\"3 / 12\"\n  Current (inactive)", play.Run("show Map1"));
        Assert.Contains("Map2 sprite=Map2 interactable=true\n  Map2Stars text=\"0 / 0\"\n  Current sprite", play.Run("show Map2"));
        Assert.Contains("interactable=false", play.Run("show Map3"));
        Assert.Contains("scene: LevelSelect_Simple", play.Run("tap Map3|show"));

        // Opening Map2 loads its stages and stores 2 in both map_id and stagediff.
        Assert.Contains("scene: StageSelect\nStarText: 0 / 3\n", play.Run("tap Map2|show"));
        Assert.Equal(2, play.Pref("map_id"));
        Assert.Equal(2, play.Pref("stagediff"));
        Assert.Contains("Stage1 sprite=Stage_Current interactable=true", play.Run("show Stage1"));
    }

    [Fact]
    public void StageButtonsShowProgressAndOpenTheirScene()
    {
        using Play play = new Play("map_id=1", "stage_id=1", "1level=3", "maplevel=1", "StarLevel11=3", "StarLevel12=2").Start("StageSelect");

        Assert.Contains("StarText: 5 / 12", play.Run("show"));
        // Below 1level a stage is Done with its stars; at 1level it is Current with its number
        // hidden and no star row; above it, Locked and not interactable.
        Assert.Contains("Stage2 sprite=Stage_Done interactable=true\n  StageText text=\"2\"\n  Star\n    Star1 sprite=Star_On\n    Star2 sprite=Star_On\n    Star3 sprite=Star_Off", play.Run("show Stage2"));
        Assert.Contains("Stage3 sprite=Stage_Current interactable=true\n  StageText text=\"3\" (hidden)\n  Star (inactive)", play.Run("show Stage3"));
        Assert.Contains("Stage4 sprite=Stage_Locked interactable=false", play.Run("show Stage4"));
        Assert.Contains("Stage5 sprite=none (hidden)", play.Run("show Stage5"));

        // A locked stage ignores the tap.
        Assert.Contains("scene: StageSelect", play.Run("tap Stage4|show"));
        Assert.Contains("scene: LevelTutorial\nLevelLabel: 2\n", play.Run("tap Stage2|show"));
    }

    [Fact]
    public void StagesPastTheTutorialOpenInTheGameScene()
    {
        using Play play = new Play("map_id=1", "stage_id=1", "1level=4", "maplevel=1").Start("StageSelect");

        Assert.Contains("scene: GameScene\nLevelLabel: 4\n", play.Run("tap Stage4|show"));
    }

    /// <summary>
    /// Copying M1S1L1 to levels 5 through 35 before Start gives 35 levels, so the second page of
    /// thirty holds 31 to 35.
    /// </summary>
    [Fact]
    public void SwipesTurnPagesOfThirtyOnlyWhereThereIsOne()
    {
        using Play play = new Play("map_id=1", "stage_id=1", "1level=33", "maplevel=1");
        for (int level = 5; level <= 35; level++)
            File.Copy(play.Level("M1S1L1"), play.Level("M1S1L" + level));
        play.Start("StageSelect");

        // No earlier page exists, so a positive swipe does nothing, and a short negative swipe of
        // 100 does not turn the page.
        Assert.Contains("StageText text=\"1\"", play.Run("swipe 400|show Stage1"));
        Assert.Contains("StageText text=\"1\"", play.Run("swipe -100|show Stage1"));

        // After turning, Stage1 is level 31 (done, below 33), Stage3 is level 33 (current), and
        // Stage6 has no level, so it is hidden and its tap is ignored.
        Assert.Contains("Stage1 sprite=Stage_Done", play.Run("swipe -400|show Stage1"));
        Assert.Contains("StageText text=\"31\"", play.Run("show Stage1"));
        Assert.Contains("Stage3 sprite=Stage_Current", play.Run("show Stage3"));
        Assert.Contains("(hidden)", play.Run("show Stage6"));
        Assert.Contains("scene: StageSelect", play.Run("tap Stage6|show"));
        // No third page, so a further swipe stays on 31.
        Assert.Contains("StageText text=\"31\"", play.Run("swipe -400|show Stage1"));

        Assert.Contains("StageText text=\"1\"", play.Run("swipe 400|show Stage1"));
    }
}
