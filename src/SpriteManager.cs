/*
 * Loads the sprite sheets for the stored map id from Resources into ListSprite, a two-level
 * dictionary keyed first by set name and then by sprite name, which other scripts index directly.
 * One instance is kept across scene loads. Awake builds the sets, and MakeSprite can rebuild them
 * for another map id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class SpriteManager : MonoBehaviour
{
    [Header("Menu")]
    public Sprite MenuA1;

    public Dictionary<string, Dictionary<string, Sprite>> ListSprite;
    public Dictionary<string, Sprite> BlockSprite;


    void Awake()
    {
        if (FindObjectsOfType<SpriteManager>().Length != 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }

        DataManager.StagePref sp = new DataManager.StagePref();

        int mapId = sp.GetMapId;
        MakeSprite(mapId);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ChangeLabelColor()
    {
    }

    /// <summary>
    /// Replaces both dictionaries, so references to the old sets stop reflecting later rebuilds.
    /// MenuA1 needs UI_Play1 in GameSprite, or the indexer throws.
    /// </summary>
    public void MakeSprite(int mapId)
    {


        ListSprite = new Dictionary<string, Dictionary<string, Sprite>>();
        BlockSprite = new Dictionary<string, Sprite>();


        Sprite[] MenuSprite = MultipleSpriteLoad(mapId, "gameScreen_Menu");
        Sprite[] PopUpWin = MultipleSpriteLoad(mapId, "popup_WIN");
        Sprite[] GameSprite = MultipleSpriteLoad(mapId, "Concept16_sprites");

        Sprite trembleFx1 = SingleSpriteLoad(mapId, "tremble_fx_play1");
        Sprite trembleFx2 = SingleSpriteLoad(mapId, "tremble_fx_play2");
        Sprite tremble = SingleSpriteLoad(mapId, "tremble");

        MakeList("PauseMenu", MenuSprite);
        MakeList("GameSprite", GameSprite);
        MakeList("PopUpWin", PopUpWin);

        MenuA1 = ListSprite["GameSprite"]["UI_Play1"];
    }

    /// <summary>
    /// Maps 1 to 3 load from the Easy, Standard and Difficult folders, and any other value loads
    /// from Custom. Resources.Load returns null when the asset is missing.
    /// </summary>
    Sprite SingleSpriteLoad(int mapId, string spriteToLoad)
    {
        string folder;
        if (mapId == 1)
            folder = "Easy";
        else if (mapId == 2)
            folder = "Standard";
        else if (mapId == 3)
            folder = "Difficult";
        else
            folder = "Custom";

        return Resources.Load<Sprite>("GameScene/" + folder + "/" + spriteToLoad);
    }

    /// <summary>
    /// Uses the same folder choice as SingleSpriteLoad. LoadAll returns an empty array when nothing
    /// is found, which gives an empty set.
    /// </summary>
    Sprite[] MultipleSpriteLoad(int mapId, string spriteToLoad)
    {
        string folder;
        if (mapId == 1)
            folder = "Easy";
        else if (mapId == 2)
            folder = "Standard";
        else if (mapId == 3)
            folder = "Difficult";
        else
            folder = "Custom";

        return Resources.LoadAll<Sprite>("GameScene/" + folder + "/" + spriteToLoad);
    }

    /// <summary>
    /// Two sprites with the same name make Add throw ArgumentException. MakeSprite starts from a
    /// fresh dictionary, so each set name is added once.
    /// </summary>
    void MakeList(string setName, Sprite[] listSprite)
    {
        Dictionary<string, Sprite> temp = new Dictionary<string, Sprite>();
        foreach (Sprite sp in listSprite)
        {
            temp.Add(sp.name, ExtractSingleSprite(listSprite, sp.name));
        }
        ListSprite.Add(setName, temp);
    }

    /// <summary>
    /// Single returns the only sprite with that name. It throws InvalidOperationException when
    /// there is none or more than one.
    /// </summary>
    Sprite ExtractSingleSprite(Sprite[] mySprite, string name)
    {
        return mySprite.Single(s => s.name == name);
    }
}
