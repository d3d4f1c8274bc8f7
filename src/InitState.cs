using DataManager;
using FBDataManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the level that StagePref names and lays it out on the board; input begins once every
/// block has started.
/// </summary>
public class InitState : State
{
    public override void Enter()
    {
        base.Enter();
        StagePref pref = new StagePref();
        Board board = gm.board;

        // LevelCreator's format: width|, height|, the rows top first, then the most moves for
        // three stars and for two, each ending in '|'.
        string[] levelData = Resources.Load<TextAsset>(pref.GetMapChecker).ToString().Split('|');
        int width = int.Parse(levelData[0]);
        int height = int.Parse(levelData[1]);
        board.SetBoard(width, height);

        for (int j = 0; j < height; j++)
        {
            string[] row = levelData[j + 2].Split(',');
            for (int i = 0; i < width; i++)
            {
                int cell = int.Parse(row[i]);
                if (cell == 0)
                {
                    continue;
                }
                // Cells are 1 prince, 2 princess, 3 movable enemy and 4 immovable wall.
                Block b = Instantiate(gm.block);
                b.SetBlock(i, height - 1 - j);
                switch (cell)
                {
                    case 1:
                        b.setBreakable(true);
                        b.setPrince(true);
                        board.prince = b;
                        break;
                    case 2:
                        b.setBreakable(true);
                        b.setPrincess(true);
                        board.princess = b;
                        break;
                    case 4:
                        b.setImmovable(true);
                        break;
                }
                board.block[i, height - 1 - j] = b;
            }
        }
        gm.threeStar = int.Parse(levelData[height + 2]);
        gm.twoStar = int.Parse(levelData[height + 3]);

        gm.camRotation.SetLevelSize(width);
        GameObject.Find("LevelLabel").GetComponent<Text>().text = pref.GetMapCurrentLevel.ToString();
        GameObject.Find("MovesLabelNumberText").GetComponent<Text>().text = "0";
        pref.SetContinue = 1;
        new FBData().LogLevelStartedEvent(DateTimeAndTimeZone(), LevelName());
    }

    void Update()
    {
        gm.board.reorderMovableList();
        gm.ChangeState<InputState>();
    }
}
