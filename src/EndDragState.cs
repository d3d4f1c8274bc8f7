using DataManager;
using FBDataManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the turn chosen on release, lets the blocks fall under the new gravity, then settles the
/// result once: a loss, a win with its stars and unlocks, or the next turn.
/// </summary>
public class EndDragState : State
{
    int turn;
    float rotateTime;
    bool falling;

    public override void Enter()
    {
        base.Enter();
        // The slider rounds to 0..4. The centre, 2, turns nothing.
        turn = Mathf.RoundToInt(FindObjectOfType<SlideController>().GetComponent<Slider>().value);
        rotateTime = 0;
        falling = false;

        // The arm goes back to where the drag began, then plays the turn from there.
        gm.camRotation.setCurrentDragRotation(2);
        switch (turn)
        {
            case 3:
                gm.camRotation.RotateRight();
                break;
            case 1:
                gm.camRotation.RotateLeft();
                break;
            case 0:
            case 4:
                gm.camRotation.Rotate180();
                break;
        }
    }

    void Update()
    {
        if (turn == 2)
        {
            gm.ChangeState<InputState>();
        }
        else if (!falling)
        {
            rotateTime += Time.deltaTime;
            if (gm.camRotation.AnimateRotation(rotateTime))
            {
                StartFall();
            }
        }
        else
        {
            gm.board.Fall();
            if (gm.board.isReady)
            {
                Settle();
            }
        }
    }

    void StartFall()
    {
        Board board = gm.board;
        gm.moves++;
        GameObject.Find("MovesLabelNumberText").GetComponent<Text>().text = gm.moves.ToString();

        // Gravity follows the screen: a right turn (arm +90) makes South East, direction - 1.
        switch (turn)
        {
            case 3:
                board.direction = (board.direction + 3) % 4;
                break;
            case 1:
                board.direction = (board.direction + 1) % 4;
                break;
            default:
                board.direction = (board.direction + 2) % 4;
                break;
        }
        board.reorderMovableList();
        FindObjectOfType<SlideController>().SlideHide();
        falling = true;
    }

    void Settle()
    {
        Board board = gm.board;
        StagePref pref = new StagePref();
        FBData fbData = new FBData();

        if (board.checkDefeat())
        {
            board.death.SetActive(true);
            pref.GameOverActivity();
            fbData.LogLevelPlayedEvent(DateTimeAndTimeZone(), LevelName(), "lose", 0, gm.moves);
            enabled = false;
        }
        else if (board.checkIfVictory())
        {
            board.victory.SetActive(true);
            gm.camRotation.confettiLeft.SetActive(true);
            gm.camRotation.confettiRight.SetActive(true);
            gm.camRotation.forceLeft.SetActive(true);
            gm.camRotation.forceRight.SetActive(true);

            int stars = gm.moves <= gm.threeStar ? 3 : gm.moves <= gm.twoStar ? 2 : 1;
            int level = pref.GetMapCurrentLevel;
            if (stars > pref.GetMapStars(level))
            {
                pref.SetMapStars = stars;
            }
            // Winning the map's reached stage reaches the next one; past the map's last level
            // the next map opens.
            if (level == pref.GetMapStageLevel)
            {
                pref.SetMapStageLevel = level + 1;
                pref.SetTotalStageUnlock = pref.GetTotalStageUnlock + 1;
                fbData.TotalStageUnlock(LevelName());
                if (Resources.Load<TextAsset>(pref.GetMapChecker2((level + 1).ToString())) == null)
                {
                    pref.SetNextMapStageLevel = 1;
                    if (pref.GetMapLevel == pref.GetMapId)
                    {
                        pref.SetMapLevel = pref.GetMapId + 1;
                    }
                }
            }
            fbData.LogLevelPlayedEvent(DateTimeAndTimeZone(), LevelName(), "win", stars, gm.moves);
            enabled = false;
        }
        else
        {
            gm.ChangeState<InputState>();
        }
    }
}
