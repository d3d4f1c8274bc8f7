/*
 * Holds the grid of Block references and runs gravity passes in the current direction.
 * reorderMovableList fills currBlocks with the non-immovable blocks, ordered so that those nearest
 * the wall they fall toward come first. Fall turns the direction into a string, and PieceFall
 * moves each listed block at most one cell. It updates the array at once and gives the block its
 * target through setNext, so a block behind it can take the freed cell in the same pass. isReady
 * is true at the end of a pass only if no listed block moved, was still moving or was marked for
 * destruction. Victory means the prince and princess are orthogonally adjacent, and defeat means
 * either reference is null.
 */
using System.Collections;
using UnityEngine;

public class Board : MonoBehaviour
{
    /// <summary>
    /// Indexed [x, y]. Up and Right add 1 to y and x; Down and Left subtract 1.
    /// </summary>
    public Block[,] block;
    /// <summary>
    /// Blocks in pass order. An entry can be a destroyed block, which PieceFall's Unity null check
    /// skips.
    /// </summary>
    public ArrayList currBlocks;

    public int width, height;
    /// <summary>
    /// Starts at 2, South, so the first passes fall Down.
    /// </summary>
    public int direction = 2;

    //Direction = 0 - North
    //Direction = 1 - East
    //Direction = 2 - South
    //Direction = 3 - West

    public bool isReady;

    public Block prince, princess;
    public GameObject death;
    public GameObject victory;

    private GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        currBlocks = new ArrayList();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Allocates an empty grid and drops every earlier reference.
    /// </summary>
    public void SetBoard(int width, int height)
    {
        this.width = width;
        this.height = height;

        block = new Block[width, height];
    }

    /// <summary>
    /// Any value other than 0 to 3 does nothing and leaves isReady unchanged.
    /// </summary>
    public void Fall()
    {
        switch (direction)
        {
            case 0:
                PieceFall("Up");
                break;

            case 1:
                PieceFall("Right");
                break;

            case 2:
                PieceFall("Down");
                break;

            case 3:
                PieceFall("Left");
                break;
        }
    }


    void PieceFall(string Direction)
    {
        // Starts true; any activity in the loop sets it false.
        isReady = true;
        Debug.Log("----------------");
        for (int i = 0; i < currBlocks.Count; i++)
        {
            Block currentPiece = (Block)currBlocks[i];

            if (currentPiece != null)
            {
                // A block that is still sliding or breaking keeps the pass from settling and is
                // skipped this time.
                if (currentPiece.isMoving() || currentPiece.toBeDestroyed == true)
                {
                    isReady = false;
                }
                else
                {
                    // axis is the coordinate along the fall, and only the bounds check uses it.
                    // newX and newY may fall off the grid, such as -1, but they are read only
                    // after that check.
                    int axis = (Direction == "Left" || Direction == "Right") ? currentPiece.currX : currentPiece.currY;

                    int newXPosition = (Direction == "Left" || Direction == "Right") ? PieceCoordinateAxes(Direction, currentPiece.currX) : currentPiece.currX;
                    int newYPosition = (Direction == "Up" || Direction == "Down") ? PieceCoordinateAxes(Direction, currentPiece.currY) : currentPiece.currY;
                    int prevXPosition = currentPiece.currX;
                    int prevYPosition = currentPiece.currY;





                    // At the wall nothing happens, and no stop animation plays.
                    if (CheckInBounds(Direction, axis))
                    {
                        // Only non-character blocks break a breakable target. Its death animation
                        // starts once, and its cell stays taken until its cube deactivates and
                        // Block.Update clears it.
                        if (currentPiece.princess == false && currentPiece.prince == false && block[newXPosition, newYPosition] != null && block[newXPosition, newYPosition].breakable == true)
                        {
                            Animator breakAnim = block[newXPosition, newYPosition].GetComponent<Animator>();
                            if (block[newXPosition, newYPosition].toBeDestroyed == false)
                            {
                                breakAnim.SetTrigger("Death" + Direction);
                                block[newXPosition, newYPosition].toBeDestroyed = true;
                                block[newXPosition, newYPosition].GetComponentInChildren<ShadowOffset>().DeathShadowAdjust(Direction);
                                block[newXPosition, newYPosition].TrembleEffect = true;
                                isReady = false;
                            }
                            //Destroy the immovable Block needs wait for Death Animation.
                        }

                        // The block claims the target cell and frees the old one straight away, so
                        // later blocks in this pass see the new grid.
                        if (block[newXPosition, newYPosition] == null)
                        {
                            block[newXPosition, newYPosition] = currentPiece;
                            block[prevXPosition, prevYPosition] = null;

                            currentPiece.setNext(newXPosition, newYPosition);
                            currentPiece.movedThisTurn = true;
                            currentPiece.paused = false;

                            isReady = false;
                        }
                        else if (!currentPiece.paused)
                        {
                            // A stop triggers the shake and animation once. Paused blocks skip
                            // it on later passes.
                            currentPiece.paused = true;
                            gm.camRotation.Screenshake();
                            Animator anim = currentPiece.GetComponent<Animator>();

                            // Squish against an obstacle that has not moved this turn; Bump
                            // against one that fell this turn.
                            if (block[newXPosition, newYPosition].movedThisTurn == false)
                            {
                                anim.SetTrigger("Squish" + Direction);
                            }
                            else
                            {
                                anim.SetTrigger("Bump" + Direction);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Steps one cell: Right and Up add 1, and any other string subtracts 1. For example, Left from
    /// 5 gives 4.
    /// </summary>
    int PieceCoordinateAxes(string Direction, int axis)
    {
        if (Direction == "Right" || Direction == "Up")
        {
            return axis + 1;
        }
        else
        {
            return axis - 1;
        }
    }

    /// <summary>
    /// True when a step in Direction stays on the grid. With width 6, Right from x 5 is false. Any
    /// unknown string is also false.
    /// </summary>
    bool CheckInBounds(string Direction, int position)
    {
        switch (Direction)
        {
            case "Left":
                if (position > 0)
                    return true;
                break;

            case "Right":
                if (position < width - 1)
                    return true;
                break;

            case "Up":
                if (position < height - 1)
                    return true;
                break;

            case "Down":
                if (position > 0)
                    return true;
                break;
        }
        return false;
    }

    /// <summary>
    /// Reads currX and currY, which hold the starting cell during a move. Prince at (2,3) and
    /// princess at (2,4) gives true; a diagonal such as (3,4) gives false.
    /// </summary>
    public bool checkIfVictory()
    {
        if (prince != null && princess != null)
        {
            if ((prince.currX == princess.currX && Mathf.Abs(prince.currY - princess.currY) == 1) ||
            (prince.currY == princess.currY && Mathf.Abs(prince.currX - princess.currX) == 1))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Unity's null check also counts a destroyed prince or princess as null.
    /// </summary>
    public bool checkDefeat()
    {
        if (prince == null || princess == null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The outer loop runs over columns for North and South and over rows for East and West. The
    /// inner loop starts at the wall side; for South, each column is read from y 0 upward. Each
    /// listed block has movedThisTurn cleared. Any other direction leaves the list empty.
    /// </summary>
    public void reorderMovableList()
    {
        currBlocks.Clear();
        switch (direction)
        {
            //North.
            case 0:
                for (int x = 0; x < width; x++)
                {
                    for (int y = height - 1; y >= 0; y--)
                    {
                        if (block[x, y] != null && !block[x, y].immovable)
                        {
                            currBlocks.Add(block[x, y]);
                            block[x, y].movedThisTurn = false;
                        }
                    }
                }

                break;
            //East
            case 1:

                for (int y = 0; y < height; y++)
                {
                    for (int x = width - 1; x >= 0; x--)
                    {
                        if (block[x, y] != null && !block[x, y].immovable)
                        {
                            currBlocks.Add(block[x, y]);
                            block[x, y].movedThisTurn = false;
                        }
                    }
                }
                break;

            //South
            case 2:
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        if (block[x, y] != null && !block[x, y].immovable)
                        {
                            currBlocks.Add(block[x, y]);
                            block[x, y].movedThisTurn = false;
                        }
                    }
                }
                break;

            //West
            case 3:
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        if (block[x, y] != null && !block[x, y].immovable)
                        {
                            currBlocks.Add(block[x, y]);
                            block[x, y].movedThisTurn = false;
                        }
                    }
                }
                break;

            default:
                break;
        }
    }
}
