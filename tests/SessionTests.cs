/*
 * Checks the session bookkeeping done when MainMenu starts. From the saved startsession and
 * endsession it works out the length of the previous session, stores it in seconds and as a
 * day-aware time string, and adds it to the accumulated total. It then logs FB events for these
 * values and for the last visited scene. A MainMenu reload must not measure again.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class SessionTests
{
    /// <summary>
    /// 10:05:30 minus 10:00:00 is 330 s, shown as 00:05:30; 3600 + 330 = 3930, shown as 01:05:30.
    /// The 3600 elapsed seconds span firstlaunch to startsession. With stagediff=2, StageSelect is
    /// logged as StageSelect_Normal.
    /// </summary>
    [Fact]
    public void TheLaunchMeasuresTheEarlierSessionAndAddsItToTheTotal()
    {
        using Play play = new Play("initlaunch=1", "firstlaunch=2026/01/01 09:00:00 UTC",
            "startsession=2026/01/01 10:00:00 UTC", "endsession=2026/01/01 10:05:30 UTC",
            "accumalatedsession=01:00:00", "accumalatedtotalseconds=3600", "lastscene=StageSelect", "stagediff=2").Start();

        Assert.Equal("330", PlayerPrefs.GetString("sessiontimetotalseconds"));
        Assert.Equal("00:05:30", PlayerPrefs.GetString("sessiontime"));
        Assert.Equal("3930", PlayerPrefs.GetString("accumalatedtotalseconds"));
        Assert.Equal("3600", PlayerPrefs.GetString("elapsestimetotalseconds"));
        Assert.Contains("Session Time 330 paramater=00:05:30", FB.Events);
        Assert.Contains("Accumulated Session Time 3930 paramater=01:05:30", FB.Events);
        Assert.Contains("Last Visited Scene 1 Scene=StageSelect_Normal", FB.Events);

        // The copy that a reload of MainMenu makes destroys itself and measures nothing.
        string start = PlayerPrefs.GetString("startsession");
        // Returning to MainMenu loads a second copy, which destroys itself, leaving one Session
        // Time event and startsession unchanged.
        play.Run("tap LevelSelect|key Escape");
        Assert.Single(FB.Events, e => e.StartsWith("Session Time"));
        Assert.Equal(start, PlayerPrefs.GetString("startsession"));
    }

    /// <summary>
    /// A session of one day and 330 s is 86730 s, and 82800 + 86730 = 169530; both strings keep a
    /// day part, as in 1.00:05:30.
    /// </summary>
    [Fact]
    public void ASessionAndATotalOfADayOrMoreKeepTheirDays()
    {
        using Play play = new Play("initlaunch=1", "firstlaunch=2026/01/01 09:00:00 UTC",
            "startsession=2026/01/01 10:00:00 UTC", "endsession=2026/01/02 10:05:30 UTC",
            "accumalatedsession=23:00:00", "accumalatedtotalseconds=82800").Start();

        Assert.Equal("1.00:05:30", PlayerPrefs.GetString("sessiontime"));
        Assert.Equal("1.23:05:30", PlayerPrefs.GetString("accumalatedsession"));
        Assert.Equal("169530", PlayerPrefs.GetString("accumalatedtotalseconds"));
    }

    [Fact]
    public void AFirstLaunchMeasuresNothingAndTheNextSeedsTheTotal()
    {
        using Play play = new Play().Start();
        Assert.NotEqual("", PlayerPrefs.GetString("firstlaunch"));
        Assert.DoesNotContain(FB.Events, e => e.Contains("Session"));
        play.Run("tap LevelSelect");
        FB.Events.Clear();

        // A new Host over the same data folder and prefs file acts as the next launch.
        play.Start();

        Assert.Contains(FB.Events, e => e.StartsWith("Session Time 0 paramater=00:00:0"));
        Assert.Contains(FB.Events, e => e.StartsWith("Accumulated Session Time 0 paramater=00:00:0"));
        Assert.Contains("Last Visited Scene 1 Scene=LevelSelect", FB.Events);
        // After the launch logs it, lastscene is left empty.
        Assert.Equal("", PlayerPrefs.GetString("lastscene"));
    }
}
