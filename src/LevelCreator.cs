/*
 * A level editor moves a cursor over a square grid of Block objects. A brush cycles through five
 * kinds (erase, prince, princess, movable, indestructible), and Paint applies the current one at
 * the cursor. Button listeners and the arrow and space keys reach the same methods. The grid is
 * indexed board[x, y] with y = 0 at the bottom, and boardsize must match the array's width for the
 * clear loops and cursor clamps. SaveLevel writes the grid as a '|'-separated text file under
 * Application.dataPath/Resources, and LoadLevel reads such a Resources text asset back, rebuilding
 * blocks and reframing the camera through SetLevelSize.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class LevelCreator : MonoBehaviour {

    //the 2d blockboard
    public Block[,] board;
    //reference to the block
    public Block block;
    //the current bursh
    private int brushInt;
    //reference camera
    public CameraRotation camRotation;

    //reference for UI
    public InputField boardSizeInput;
    /// <summary>
    /// Starts at 1 to match the 1x1 array created in Start, so the first clear loop stays in
    /// bounds.
    /// </summary>
    private int boardsize = 1;
    public Button boardSizeConfirm;
    public InputField filename;
    public Button save;
    public Button load;
    public Button change;
    public Button up;
    public Button down;
    public Button right;
    public Button left;
    public Button brush;

    public Transform cursor;
    private int currX;
    private int currY;

    // Use this for initialization
    void Start () {
        boardSizeConfirm.onClick.AddListener(ConfirmBoardSize);
        save.onClick.AddListener(SaveLevel);
        load.onClick.AddListener(LoadLevel);
        up.onClick.AddListener(ShiftUp);
        down.onClick.AddListener(ShiftDown);
        right.onClick.AddListener(ShiftRight);
        left.onClick.AddListener(ShiftLeft);
        change.onClick.AddListener(Paint);
        brush.onClick.AddListener(ChangeBrush);

    board = new Block[1, 1];
    }
	
	// Update is called once per frame
	void Update () {
        // Only one key is handled per frame, checked in this order.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            ShiftUp();
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            ShiftDown();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            ShiftRight();
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            ShiftLeft();
        }
        else if (Input.GetKeyDown(KeyCode.Space))
        {
            Paint();
        }

    }

    public void ConfirmBoardSize()
    { 
        //clear the current board
        for (int i = 0; i < boardsize; i++)
        {
            for (int j = 0; j < boardsize; j++)
            {
                if (board[i, j] != null)
                {
                    Destroy(board[i, j].gameObject);
                }
                board[i, j] = null;
            }
        }


        currX = 0;
        currY = 0;

        shiftCursor(0, 0);

        int size = int.Parse(boardSizeInput.text);

        //set  camera size
        camRotation.SetLevelSize(size);
        //start new board
        board = new Block[size, size];
        boardsize = size;
    }

    //move the cursor
    private void shiftCursor(int x, int y)
    {
        // Grid cell (x, y) maps directly to world position (x, y, 0), the unit spacing
        // SetLevelSize centres the camera on.
        cursor.transform.position = new Vector3(x, y, 0);
    }

    //push cursor to a direction
    public void ShiftLeft()
    {
        // Each shift clamps to 0..boardsize-1, so pressing past an edge leaves the cursor on it.
        currX--;
        if (currX < 0)
        {
            currX = 0;
        }
        shiftCursor(currX, currY);
    }

    public void ShiftRight()
    {
        currX++;
        if (currX >= boardsize)
        {
            currX = boardsize - 1;
        }
        shiftCursor(currX, currY);

    }

    public void ShiftDown()
    {
        currY--;
        if (currY < 0)
        {
            currY = 0;
        }
        shiftCursor(currX, currY);
    }

    public void ShiftUp()
    {
        currY++;
        if (currY >= boardsize)
        {
            currY = boardsize - 1;
        }
        shiftCursor(currX, currY);
    }

    //change a tile
    public void Change()
    {
        //if blank set it to prince
        if (board[currX, currY] == null)
        {
            // Each call advances the cell one step, testing flags in this order: empty, prince
            // (breakable), princess, a block with both cleared, immovable, then removed.
            board[currX, currY] = Instantiate(block);
            board[currX, currY].SetBlock(currX, currY);
            board[currX, currY].setBreakable(true);
            board[currX, currY].setPrince(true);
        }
        else
        {
            //if prince set it to princess
            if (board[currX, currY].prince)
            {
                board[currX, currY].setPrince(false);
                board[currX, currY].setPrincess(true);
            }
            else
            {
                //if princess set it to movable
                if (board[currX, currY].princess)
                {
                    board[currX, currY].setPrincess(false);
                }
                else
                {
                    if (!board[currX, currY].immovable)
                    {
                        board[currX, currY].setImmovable(true);
                    }
                    else
                    {
                        //remove otherwise
                        Destroy(board[currX, currY].gameObject);
                        board[currX, currY] = null;
                    }
                }
            }
        }
    }

    private void ChangeBrush()
    {
        // brushInt starts at 0, the eraser; each press advances one step, wrapping 4 back to 0,
        // and tints the button for the new brush.
        switch (brushInt)
        {
            //change brush to prince
            case 0:
                brushInt = 1;
                brush.image.color = Color.blue;
                break;
            //change brush to princess
            case 1:
                brushInt = 2;
                brush.image.color = Color.green;
                break;
            //change brush to movable
            case 2:
                brushInt = 3;
                brush.image.color = Color.white;
                break;
            //change brush to indestructible
            case 3:
                brushInt = 4;
                brush.image.color = Color.black;
                break;
            //change brush to destroyer
            case 4:
                brushInt = 0;
                brush.image.color = new Color(1, 1, 1, 0.2f);
                break;
        }
    }

    private void Paint()
    {
        // Existing blocks are reconfigured in place rather than replaced, with the other kinds'
        // flags cleared since SaveLevel writes a single code per cell.
        switch (brushInt)
        {
            case 0:
                //remove tile at current position
                if (board[currX, currY] != null)
                {
                    Destroy(board[currX, currY].gameObject);
                    board[currX, currY] = null;
                }
                break;
            case 1:
                //if there is a tile at current position change it to prince otherwise create a new prince tile
                if (board[currX, currY] != null)
                {
                    board[currX, currY].setImmovable(false);
                    board[currX, currY].setPrincess(false);
                    board[currX, currY].setBreakable(true);
                    board[currX, currY].setPrince(true);
                }
                else
                {
                    board[currX, currY] = Instantiate(block);
                    board[currX, currY].SetBlock(currX, currY);
                    board[currX, currY].setBreakable(true);
                    board[currX, currY].setPrince(true);
                }
                break;
            case 2:
                //if there is a tile at current position change it to princess otherwise create a new princess tile
                if (board[currX, currY] != null)
                {
                    board[currX, currY].setImmovable(false);
                    board[currX, currY].setPrince(false);
                    board[currX, currY].setBreakable(true);
                    board[currX, currY].setPrincess(true);
                }
                else
                {
                    board[currX, currY] = Instantiate(block);
                    board[currX, currY].SetBlock(currX, currY);
                    board[currX, currY].setBreakable(true);
                    board[currX, currY].setPrincess(true);
                }
                break;
            case 3:
                //if there is a tile at current position change it to movable otherwise create a new movable tile
                if (board[currX, currY] != null)
                {
                    board[currX, currY].setImmovable(false);
                    board[currX, currY].setPrincess(false);
                    board[currX, currY].setBreakable(false);
                    board[currX, currY].setPrince(false);
                }
                else
                {
                    board[currX, currY] = Instantiate(block);
                    board[currX, currY].SetBlock(currX, currY);
                }
                break;
            case 4:
                //if there is a tile at current position change it to indestructible otherwise create a new indestructible tile
                if (board[currX, currY] != null)
                {
                    board[currX, currY].setPrincess(false);
                    board[currX, currY].setBreakable(false);
                    board[currX, currY].setPrince(false);
                    board[currX, currY].setImmovable(true);
                }
                else
                {
                    board[currX, currY] = Instantiate(block);
                    board[currX, currY].SetBlock(currX, currY);
                    board[currX, currY].setImmovable(true);
                }
                break;

        }
    }
    
    private void SaveLevel()
    {
        // Create a new file     
        using StreamWriter writer = File.CreateText(string.Format("{0}/Resources/", Application.dataPath) + filename.text + ".txt");
        // The header holds the width, then the height, both boardsize because the editor grid is
        // square; LoadLevel reads them as size and arraysize.
        writer.WriteLine(boardsize + "|");
        writer.WriteLine(boardsize + "|");

        // Rows are written top first, so file row j holds y = boardsize-1-j; a 2x2 grid with a
        // princess at top left and a prince at bottom right becomes 2|, 2|, 2,0| and 0,1|.
        for (int j = 0; j < boardsize; j++)
        {
            string s = "";
            for (int i = 0; i < boardsize; i++)
            {
                if (board[i, boardsize - 1 - j] == null)
                {
                    s = s + "0";
                }
                else
                {
                    // Codes are tested in priority order: prince 1, princess 2, otherwise 3 if
                    // movable or 4 if immovable; 0 is an empty cell.
                    if (board[i, boardsize - 1 - j].prince == true)
                    {
                        s = s + "1";
                    }
                    else
                    {
                        if (board[i, boardsize - 1 - j].princess == true)
                        {
                            s = s + "2";
                        }
                        else
                        {
                            if (board[i, boardsize - 1 - j].immovable == false)
                            {
                                s = s + "3";
                            }
                            else
                            {
                                s = s + "4";
                            }
                        }
                    }
                }
                if (i < boardsize - 1)
                {
                    s = s + ",";
                }
            }
            s = s + "|";
            writer.WriteLine(s);
        }
        writer.Close();
    }

    private void LoadLevel()
    {
        //reset board
        for (int i = 0; i < boardsize; i++)
        {
            for (int j = 0; j < boardsize; j++)
            {
                if (board[i, j] != null)
                {
                    Destroy(board[i, j].gameObject);
                }
                board[i, j] = null;
            }
        }

        currX = 0;
        currY = 0;

        shiftCursor(0, 0);

        // levelData[0] is the width, [1] the row count and [2] onward the rows; fields after the
        // first keep the line break that follows each '|', which int.Parse accepts as surrounding
        // white space.
        string[] levelData = ReadLevelData();

        //load level data
        int size = int.Parse(levelData[0]);
        int arraysize = int.Parse(levelData[1]);

        boardsize = size;
        camRotation.SetLevelSize(size);
        // Rows are mirrored back with y = arraysize-1-j, undoing SaveLevel's top-first order.
        board = new Block[size, arraysize];

        for (int j = 0; j < arraysize; j++)
        {
            string[] row = levelData[j + 2].Split(',');
            for (int i = 0; i < size; i++)
            {
                // Codes outside 1..4 leave the cell empty; a field that is not an integer, or a
                // row shorter than size, throws.
                switch (int.Parse(row[i]))
                {
                    case 0:
                        break;
                    case 1:
                        board[i, arraysize - 1 - j] = Instantiate(block);
                        board[i, arraysize - 1 - j].SetBlock(i, arraysize - 1 - j);
                        board[i, arraysize - 1 - j].setBreakable(true);
                        board[i, arraysize - 1 - j].setPrince(true);
                        break;
                    case 2:
                        board[i, arraysize - 1 - j] = Instantiate(block);
                        board[i, arraysize - 1 - j].SetBlock(i, arraysize - 1 - j);
                        board[i, arraysize - 1 - j].setBreakable(true);
                        board[i, arraysize - 1 - j].setPrincess(true);
                        break;
                    case 3:
                        board[i, arraysize - 1 - j] = Instantiate(block);
                        board[i, arraysize - 1 - j].SetBlock(i, arraysize - 1 - j);
                        break;
                    case 4:
                        board[i, arraysize - 1 - j] = Instantiate(block);
                        board[i, arraysize - 1 - j].SetBlock(i, arraysize - 1 - j);
                        board[i, arraysize - 1 - j].setImmovable(true);
                        break;
                }
            }
        }
    }

    //read data from file
    private string[] ReadLevelData()
    {
        // Loaded by name without extension from a Resources folder; splitting on '|' leaves a
        // trailing element after the last row that LoadLevel never reads.
        string data = Resources.Load<TextAsset>(filename.text).ToString();

        string[] rows = data.Split('|');

        return rows;


    }
}
