/*
 * Moves and draws one board piece. Board gives it a target cell through setNext, which adds
 * fallDuration to fallTimer and asks GameManager for a border. Each frame, Update slides the
 * transform from the current cell toward the target as the timer runs down, then snaps currX and
 * currY onto the target once the timer goes negative. The role flags pick which models, tremble
 * objects, death objects and light are active, and the set methods switch the models and light.
 * When the child cube is deactivated, the block clears its board cell, has the board rebuild its
 * move list and destroys itself. Start, InitBlocks, InitSprite and Update find scene objects by
 * name.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
    /// <summary>
    /// The cell the block is drawn from. During a move it still holds the starting cell, while
    /// Board's array already points at nextX, nextY.
    /// </summary>
    public int currX, currY;

    //Where we want to draw the block
    public int nextX, nextY;

    /// <summary>
    /// Board sets this when the block moves during a pass, and reorderMovableList clears it. Board
    /// reads it to pick a Bump or a Squish animation for a block that stops against this one.
    /// </summary>
    public bool movedThisTurn;
    /// <summary>
    /// Set once a break animation has started. While it is true, Board treats the pass as not
    /// settled.
    /// </summary>
    public bool toBeDestroyed;

    //Logic
    public bool immovable, border, breakable, prince, princess, enemy;

    /// <summary>
    /// False while the block moves. Board sets it true on the first stop, so the screen shake and
    /// the stop animation play only once.
    /// </summary>
    public bool paused = true;
    /// <summary>
    /// Seconds left in the current move. setNext adds fallDuration to it and Update counts it down.
    /// Below zero, the move is complete.
    /// </summary>
    float fallTimer;
    private GameManager gm;

    //Models
    public GameObject movableModel;
    public GameObject immovableModel;
    public GameObject characterModel, characterModel2;
    public GameObject cube;

    public GameObject pointLight;

    public Texture princeTex, princessTex;

    //Death Animation
    public GameObject princeDeath, princessDeath;

    //Shadow
    public ShadowOffset shadowOffset;

    //Tremble
    public GameObject Tremble;

    /// <summary>
    /// On a movable block, Update shows Tremble while this is true and turns it each frame to the
    /// camera's tremble rotation.
    /// </summary>
    [Header("Tremble")]
    public bool TrembleEffect;
    public GameObject princeTremble;
    public GameObject princessTremble;

    public GameObject enemyTremble;

    [Header("Sprite")]
    public SpriteRenderer playerSprite1;
    public SpriteRenderer playerSprite2;
    public SpriteRenderer movableSprite;
    public SpriteRenderer immovableSprite;

    // Start is called before the first frame update
    void Start()
    {
        paused = true;
        gm = FindObjectOfType<GameManager>();

        if (gameObject.name == "Enemy")
        {
            enemy = true;
        }

        if (immovable == true)
        {
            // This block's own child; a global name search could reach another block's.
            transform.Find("Tremble").gameObject.SetActive(false);
        }
        else
        {
            // Each tremble child is shown only while its role flag is set. Immovable blocks hide
            // the whole Tremble child instead.
            princeTremble.SetActive(prince);
            princessTremble.SetActive(princess);
            enemyTremble.SetActive(enemy);
        }

        // Any block that is neither prince nor princess, immovable ones included, falls back to
        // the enemy tremble. Update never touches Tremble for immovable blocks.
        if (prince == true)
        {
            Tremble = princeTremble;
        }
        else if (princess == true)
        {
            Tremble = princessTremble;
        }
        else
        {
            Tremble = enemyTremble;
        }

        princeDeath.SetActive(prince);
        princessDeath.SetActive(princess);

        InitBlocks();
    }

    // Update is called once per frame
    void Update()
    {
        // The shadow is looked up lazily, so on the frame it is found its rotation waits until the
        // next frame.
        if (shadowOffset == null)
        {
            shadowOffset = GetComponentInChildren<ShadowOffset>();
        }
        else
        {
            Vector3 rot = GameObject.Find("Camera Arm").GetComponent<CameraRotation>().transform.localEulerAngles;
            // The holder takes the camera arm's rotation plus its own offset, and the shadow takes
            // the negated Z. For example, camera Z 90 with offset 10 gives 100 on the holder and
            // -100 on the shadow.
            shadowOffset.transform.localEulerAngles = new Vector3(rot.x, rot.y, rot.z + shadowOffset.offset);
            shadowOffset.shadow.transform.localEulerAngles = new Vector3(rot.x, rot.y, (rot.z + shadowOffset.offset) * -1);
        }


        if (TrembleEffect == true && immovable == false)
        {
            Tremble.SetActive(true);
            Tremble.transform.localEulerAngles = GameObject.Find("Camera Arm").GetComponent<CameraRotation>().TrembleRotation;
        }
        else if (TrembleEffect == false && immovable == false)
        {
            Tremble.SetActive(false);
        }

        // The cell is cleared before the list is rebuilt, so the rebuilt list no longer holds this
        // block.
        if (cube.activeSelf == false)
        {
            gm.board.block[currX, currY] = null;
            gm.board.reorderMovableList();
            Destroy(gameObject);
        }

        if (isMoving())
        {
            paused = false;

            // Once the timer goes negative, the move is done: currX and currY take the target,
            // isMoving turns false, and the next line draws the block exactly on the cell.
            if (fallTimer < 0)
            {
                currX = nextX;
                currY = nextY;
            }

            // Linear blend by the elapsed fraction (fallDuration - fallTimer) / fallDuration. With
            // fallDuration 0.2 and fallTimer 0.05 the fraction is 0.75, so a move from x 3 to x 4
            // is drawn at 3.75.
            transform.position = new Vector3((currX) + ((gm.fallDuration - fallTimer) / gm.fallDuration) * (nextX - currX),
                                             (currY) + ((gm.fallDuration - fallTimer) / gm.fallDuration) * (nextY - currY), 0);

            fallTimer -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Parents and renames by role: plain immovable blocks go under BlockTileHead, and enemies go
    /// under Movable. The prince and princess keep their parent.
    /// </summary>
    void InitBlocks()
    {
        if (prince == false && princess == false && immovable == true)
        {
            gameObject.transform.parent = GameObject.Find("BlockTileHead").transform;

        }

        if (prince == true)
        {
            gameObject.name = "Prince";
        }
        else if (princess == true)
        {
            gameObject.name = "Princess";
        }
        else if (princess == false && prince == false && immovable == false)
        {
            gameObject.name = "Enemy";
            gameObject.transform.parent = GameObject.Find("Movable").transform;
        }

        InitSprite();
    }

    void InitSprite()
    {
        // The GameSprite set must hold all four keys. A missing key makes the dictionary indexer
        // throw KeyNotFoundException.
        SpriteManager sp = GameObject.Find("SpriteManager").GetComponent<SpriteManager>();

        playerSprite1.sprite = sp.ListSprite["GameSprite"]["UI_Play1"];
        playerSprite2.sprite = sp.ListSprite["GameSprite"]["UI_Play2"];
        movableSprite.sprite = sp.ListSprite["GameSprite"]["UI_Movable"];
        immovableSprite.sprite = sp.ListSprite["GameSprite"]["UI_Immovable"];
    }

    /// <summary>
    /// Puts the block at rest. The current and next cells are equal, so isMoving is false, and the
    /// transform snaps to the cell.
    /// </summary>
    public void SetBlock(int x, int y)
    {
        nextX = x;
        nextY = y;
        currX = x;
        currY = y;
        transform.position = new Vector3(x, y, 0);
    }

    public bool isMoving()
    {
        return (currX != nextX || currY != nextY);
    }

    /// <summary>
    /// Immovable blocks ignore the call. The border index is 0 for the prince, 1 for the princess
    /// and 2 for any other block.
    /// </summary>
    public void setNext(int x, int y)
    {
        if (immovable)
        {
            return;
        }
        nextX = x;
        nextY = y;
        if (prince)
        {
            gm.CreateBorder(gameObject.transform, 0);
        }

        if (princess)
        {
            gm.CreateBorder(gameObject.transform, 1);
        }

        if (!immovable && !princess && !prince)
        {
            gm.CreateBorder(gameObject.transform, 2);
        }
        // Adds to the timer instead of resetting it. A timer left at -0.01 by the last move, plus
        // a fallDuration of 0.2, gives 0.19.
        fallTimer += gm.fallDuration;
    }

    /// <summary>
    /// The immovable look hides the movable model and the point light. Clearing the flag shows the
    /// movable model again but leaves the light as it is.
    /// </summary>
    public void setImmovable(bool b)
    {
        immovable = b;
        if (immovable)
        {
            movableModel.SetActive(false);
            immovableModel.SetActive(true);
            pointLight.SetActive(false);
        }

        else
        {
            movableModel.SetActive(true);
            immovableModel.SetActive(false);
        }
    }

    /// <summary>
    /// Gives the same look as setImmovable but sets only the border flag.
    /// </summary>
    public void setBorder(bool b)
    {
        border = b;
        if (border)
        {
            movableModel.SetActive(false);
            immovableModel.SetActive(true);
            pointLight.SetActive(false);
        }

        else
        {
            movableModel.SetActive(true);
            immovableModel.SetActive(false);
        }
    }

    /// <summary>
    /// Tints the first Renderer found among the block and its children: red when breakable, white
    /// otherwise.
    /// </summary>
    public void setBreakable(bool b)
    {
        breakable = b;
        if (breakable)
        {
            gameObject.GetComponentInChildren<Renderer>().material.color = Color.red;
        }
        else
        {
            gameObject.GetComponentInChildren<Renderer>().material.color = Color.white;
        }
    }

    /// <summary>
    /// Swaps the movable model for characterModel, with princeTex and a blue light. Clearing the
    /// flag only resets the first child renderer's tint.
    /// </summary>
    public void setPrince(bool b)
    {
        prince = b;
        if (prince)
        {
            movableModel.SetActive(false);
            characterModel.SetActive(true);
            characterModel.GetComponent<Renderer>().material.mainTexture = princeTex;
            pointLight.SetActive(true);
            pointLight.GetComponent<Light>().color = Color.blue;
        }
        else
        {
            gameObject.GetComponentInChildren<Renderer>().material.color = Color.white;
        }
    }

    /// <summary>
    /// Swaps the movable model for characterModel2, with princessTex and a magenta light. Clearing
    /// the flag only resets the tint.
    /// </summary>
    public void setPrincess(bool b)
    {
        princess = b;

        if (princess)
        {
            movableModel.SetActive(false);
            characterModel2.SetActive(true);
            characterModel2.GetComponent<Renderer>().material.mainTexture = princessTex;
            pointLight.SetActive(true);
            pointLight.GetComponent<Light>().color = Color.magenta;
        }
        else
        {
            gameObject.GetComponentInChildren<Renderer>().material.color = Color.white;
        }
    }

    /// <summary>
    /// Runs the same one-step move as Update. Each call takes Time.deltaTime off fallTimer.
    /// </summary>
    public void Fall()
    {
        if (isMoving())
        {
            paused = false;

            if (fallTimer < 0)
            {
                currX = nextX;
                currY = nextY;
            }

            transform.position = new Vector3((currX) + ((gm.fallDuration - fallTimer) / gm.fallDuration) * (nextX - currX), (currY) + ((gm.fallDuration - fallTimer) / gm.fallDuration) * (nextY - currY), 0);

            fallTimer -= Time.deltaTime;
        }
    }
}
