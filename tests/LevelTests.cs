/*
 * Plays levels in GameScene and LevelTutorial through Play, after seeding prefs for the map, the
 * stage, the current level and the highest level reached. The tests check block moves, the move
 * count, star and unlock prefs, the strings in FB.Events, the pause panel, the tutorial popup and
 * the second map's art and colours. The last test builds a board by hand and calls
 * Board.checkIfVictory directly.
 */
using Facebook.Unity;
using Xunit;

public class LevelTests
{
    static Play Level(int map, int level, int reached)
    {
        // Level(1, 1, 1) seeds map_id=1, stage_id=1, 1current=1, 1level=1 and maplevel=1; the
        // current and reached keys start with the map number.
        return new Play("map_id=" + map, "stage_id=1", map + "current=" + level, map + "level=" + reached, "maplevel=" + map);
    }

    [Fact]
    public void TurnMovesTheBlocksWithTheNewGravityAndCountsAMove()
    {
        using Play play = Level(1, 1, 1).Start("GameScene");
        Assert.Contains("....\n..P.\n..#.\n..Q.\n", play.Run("show"));

        string shown = play.Turns("3");

        // After the turn, P and Q have slid into the last column while the wall stays where it
        // was.
        Assert.Contains("....\n...P\n..#.\n...Q\n", shown);
        Assert.Contains("MovesLabelNumberText: 1", shown);
        Assert.Equal(1, UnityEngine.Object.FindObjectOfType<Board>().direction);
    }

    [Fact]
    public void ReleaseAtTheCentreTurnsNothingAndCountsNoMove()
    {
        using Play play = Level(1, 1, 1).Start("GameScene");

        string shown = play.Turns("2.3");

        Assert.Contains("....\n..P.\n..#.\n..Q.\n", shown);
        Assert.Contains("MovesLabelNumberText: 0", shown);
        // The slider is still interactable after a release that turned nothing.
        Assert.Contains("interactable=true", play.Run("show Slider"));
    }

    [Theory]
    [InlineData("3 3", 3)]
    [InlineData("0 3 3", 2)]
    [InlineData("0 0 3 3", 1)]
    public void WinSavesItsStarsAndReachesTheNextStage(string turns, int stars)
    {
        using Play play = Level(1, 1, 1).Start("GameScene");

        Assert.Contains("Victory: Stage clear", play.Turns(turns));

        // In this level two turns give 3 stars, three give 2 and four give 1.
        Assert.Equal(stars, play.Pref("StarLevel11"));
        // Winning level 1 raises the reached level from 1 to 2, while maplevel stays 1.
        Assert.Equal(2, play.Pref("1level"));
        Assert.Equal(1, play.Pref("maplevel"));
        // The event names the level as M1S1L1, that is map 1, stage 1, level 1.
        Assert.Contains("Star Count " + stars + " Stage=M1S1L1", FB.Events);
    }

    [Fact]
    public void ReplayKeepsTheBestStarsAndReachesNothingNew()
    {
        using Play play = new Play("map_id=1", "stage_id=1", "1current=1", "1level=3", "maplevel=1", "StarLevel11=3").Start("GameScene");

        play.Turns("0 3 3");

        // The replay earns 2 stars, but the saved 3 is kept.
        Assert.Equal(3, play.Pref("StarLevel11"));
        Assert.Equal(3, play.Pref("1level"));
        // No totalstageunlock key is written when nothing new is reached.
        Assert.False(play.Has("totalstageunlock"));
    }

    [Fact]
    public void WinOnTheMapsLastLevelOpensTheNextMap()
    {
        using Play play = Level(1, 4, 4).Start("GameScene");

        Assert.Contains("Victory", play.Turns("0 1 1"));

        Assert.Equal(3, play.Pref("StarLevel14"));
        // Winning level 4 of map 1 writes 2level=1 and moves maplevel to 2.
        Assert.Equal(1, play.Pref("2level"));
        Assert.Equal(2, play.Pref("maplevel"));
    }

    [Fact]
    public void CrushLosesReachesNothingAndTakesNoMoreTurns()
    {
        using Play play = Level(1, 3, 3).Start("LevelTutorial");
        Assert.Contains("P...\n#...\n....\n..EQ\n", play.Run("show"));

        string shown = play.Turns("3");

        Assert.Contains("Death: Game over", shown);
        // The enemy now stands where the princess was and she is gone.
        Assert.Contains("...P\n#...\n....\n...E\n", shown);
        Assert.Contains("Stage Lose 1 Stage=M1S1L3", FB.Events);
        Assert.Contains("Game Over 1 Map=1, Stage=3", FB.Events);
        // A loss leaves the reached level at 3 and writes no star pref.
        Assert.Equal(3, play.Pref("1level"));
        Assert.False(play.Has("StarLevel13"));
        // The move count is still 1 after another turn, so no turn is taken once the game is over.
        Assert.Contains("MovesLabelNumberText: 1", play.Turns("1"));
    }

    [Fact]
    public void StageOfTheSecondMapTakesThatMapsArtAndLabelColours()
    {
        using Play play = Level(2, 1, 1);
        // With the GameScene/Easy resources deleted, map 2 must still find its pause button sprite
        // and colours.
        System.IO.Directory.Delete(System.IO.Path.Combine(play.Data, "Resources", "GameScene", "Easy"), true);
        play.Start("GameScene");

        Assert.Contains("PauseButton sprite=UI_PauseButton", play.Run("show PauseButton"));
        // Color32 (31, 66, 94, 255) becomes a Color by dividing each channel by 255, and
        // Assert.Equal compares it field by field with the label's colour.
        UnityEngine.Color accent = new UnityEngine.Color32(31, 66, 94, 255);
        Assert.Equal(accent, UnityEngine.GameObject.Find("MovesLabelNumberText").GetComponent<UnityEngine.UI.Text>().color);
    }

    [Fact]
    public void PausePanelShowsHidesRetriesAndLeaves()
    {
        using Play play = Level(1, 1, 1).Start("GameScene");

        Assert.Contains("PausePanel sprite", play.Run("tap PauseButton|show PausePanel"));
        Assert.Contains("PausePanel (inactive)", play.Run("tap Resume|show PausePanel"));

        play.Turns("3");
        // Retry reloads GameScene, so the count returns to 0 and the board to its start.
        string retried = play.Run("tap PauseButton|tap Retry|show");
        Assert.Contains("scene: GameScene", retried);
        Assert.Contains("MovesLabelNumberText: 0", retried);
        Assert.Contains("....\n..P.\n..#.\n..Q.\n", retried);

        // Menu leaves for the MainMenu scene.
        Assert.Contains("scene: MainMenu", play.Run("tap PauseButton|tap Menu|show"));
    }

    [Fact]
    public void TutorialPopupGoesOnContinue()
    {
        using Play play = Level(1, 1, 1).Start("LevelTutorial");
        Assert.Contains("PopupText", play.Run("show"));

        Assert.DoesNotContain("PopupText", play.Run("tap PopupContinue|show"));
    }

    [Fact]
    public void OnlySideBySideWins()
    {
        // Engine.Reset clears what earlier tests left, so the board and blocks built below stand
        // alone.
        UnityEngine.Engine.Reset();
        Board board = new UnityEngine.GameObject("Board").AddComponent<Board>();
        board.prince = new UnityEngine.GameObject("Prince").AddComponent<Block>();
        board.princess = new UnityEngine.GameObject("Princess").AddComponent<Block>();
        board.prince.SetBlock(1, 1);

        // With the prince at (1, 1), a diagonal neighbour and a block two cells away do not win,
        // while each block one step away along a single axis does.
        board.princess.SetBlock(2, 2);
        Assert.False(board.checkIfVictory());
        board.princess.SetBlock(1, 3);
        Assert.False(board.checkIfVictory());
        board.princess.SetBlock(2, 1);
        Assert.True(board.checkIfVictory());
        board.princess.SetBlock(1, 0);
        Assert.True(board.checkIfVictory());
    }
}
