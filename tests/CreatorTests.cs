/*
 * Drives the level editor scene through Play's command strings. Paint builds one 3×3 board that
 * each test starts from. The tests check that the board survives a save and a load, and that
 * loading a smaller level brings the cursor back onto the board. They also check that a size that
 * is not a number is only logged and the editor goes on. Last, a level saved under a GameLevel
 * name must play in GameScene.
 */
using System;
using System.IO;
using Xunit;

public class CreatorTests
{
    /// <summary>
    /// Rows run top to bottom: '.' is empty, '#' a wall, 'E' an enemy, 'P' the prince and 'Q' the
    /// princess.
    /// </summary>
    const string Painted = "scene: LevelCreator\n.#.\n.E.\nPQ.\n";

    static Play Paint()
    {
        Play play = new Play().Start("LevelCreator");
        // Brushes cycle erase, prince, princess, enemy, wall; the cursor stays on the board.
        play.Run("type boardSizeInput 3|tap boardSizeConfirm|key LeftArrow|key DownArrow|tap brush|tap change");
        // Each "tap brush" steps one brush along and "tap change" or Space paints, so the cells
        // get P, Q, E and # in turn, with arrows and "tap up" moving between them.
        play.Run("key RightArrow|tap brush|key Space|key UpArrow|tap brush|tap change|tap up|tap brush|tap change");
        return play;
    }

    [Fact]
    public void PaintedBoardSavedAndLoadedAgainHasTheSameCells()
    {
        using Play play = Paint();
        Assert.Equal(Painted, play.Run("show"));

        play.Run("type filename Saved|tap save|type boardSizeInput 2|tap boardSizeConfirm");
        // The file holds two size lines, then one line per row with cell codes in brush order (0
        // erase, 1 P, 2 Q, 3 E, 4 #), so ".#." is written as 0,4,0.
        Assert.Equal("3|\n3|\n0,4,0|\n0,3,0|\n1,2,0|\n", File.ReadAllText(Path.Combine(play.Data, "Resources", "Saved.txt")).Replace("\r", ""));
        // Confirming size 2 replaces the painted board with an empty 2×2 one.
        Assert.Equal("scene: LevelCreator\n..\n..\n", play.Run("show"));

        // The filename field still reads Saved, so load brings back the 3×3 board.
        Assert.Equal(Painted, play.Run("tap load|show"));
    }

    [Fact]
    public void LoadingASmallerLevelPutsTheCursorBackOnTheBoard()
    {
        using Play play = Paint();
        play.Run("type filename Saved|tap save|type boardSizeInput 5|tap boardSizeConfirm|key RightArrow|key RightArrow|key RightArrow|key RightArrow");

        // Space paints with the wall brush still chosen, and the '#' now in the bottom-left corner
        // shows the cursor is back on the 3×3 board after sitting four cells right on the 5×5.
        Assert.Equal("scene: LevelCreator\n.#.\n.E.\n#Q.\n", play.Run("tap load|key Space|show"));
    }

    [Fact]
    public void SizeThatIsNotANumberEndsTheClickAndTheEditorGoesOn()
    {
        using Play play = Paint();
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output goes to a StringWriter so the logged FormatException can be checked, and
        // finally restores it even if Run throws.
        Console.SetOut(log);
        try
        {
            play.Run("type boardSizeInput x|tap boardSizeConfirm");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("FormatException", log.ToString());

        // A valid size still works after the failed click.
        Assert.Equal("scene: LevelCreator\n..\n..\n", play.Run("type boardSizeInput 2|tap boardSizeConfirm|show"));
    }

    [Fact]
    public void LevelSavedUnderAGameLevelNamePlays()
    {
        using Play play = Paint();
        play.Run("type filename GameLevel/M1S1L9|tap save");
        File.AppendAllText(play.Level("M1S1L9"), "0|\n1|\n");
        // These prefs send GameScene to map 1, stage 1, level 9, with level 9 already reached.
        File.WriteAllLines(Path.Combine(play.Data, "prefs.txt"), new[] { "map_id=1", "stage_id=1", "1current=9", "1level=9", "maplevel=1" });

        play.Start("GameScene");

        Assert.Contains("LevelLabel: 9\nMovesLabelText: Moves\nMovesLabelNumberText: 0\n.#.\n.E.\nPQ.\n", play.Run("show"));
        Assert.Contains("Victory", play.Turns("3"));
        // The star pref key is StarLevel followed by the map and then the level, here 1 and 9.
        Assert.Equal(2, play.Pref("StarLevel19"));
    }
}
