using Facebook.Unity;
using Xunit;

public class SessionTests
{
    [Fact]
    public void FirstLaunchStampsTheSessionAndTheNextOneReportsIt()
    {
        using Play play = new Play().Start();
        Assert.NotEqual("", UnityEngine.PlayerPrefs.GetString("firstlaunch"));
        play.Run("tap LevelSelect");
        FB.Events.Clear();

        play.Start();

        Assert.Contains(FB.Events, e => e.StartsWith("Session Time 0 paramater=00:00:0"));
        Assert.Contains(FB.Events, e => e.StartsWith("Accumulated Session Time 0 paramater=00:00:0"));
        Assert.Contains("Last Visited Scene 1 Scene=LevelSelect", FB.Events);
        Assert.Equal("", UnityEngine.PlayerPrefs.GetString("lastscene"));
    }
}
