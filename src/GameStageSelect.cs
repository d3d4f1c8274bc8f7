/*
 * Sets up one map button on the map-select screen. The map number comes from the first run of
 * digits in the GameObject name. Star and line sprites come from the LevelSelectManager on
 * mapManager. Lock state comes from comparing the map number with the saved map level, and the
 * label shows owned stars against the maximum. LoadScene stores the chosen map, builds its sprites
 * and opens stage select.
 */
using DataManager;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameStageSelect : MonoBehaviour
{
    string objectName;
    public int objectNameInt;
    public GameObject mapManager;
    public int totalstars;
    public int totalstages;
    public int owntotalstars;

    public Text starCounterText;
    public GameObject current;
    public Image MapLocked;
    public Image myStar;
    public Image myLine;
    public Button myButton;
    Sprite completeStar;
    Sprite currentStar;
    Sprite unlockLine;
    Sprite lockedLine;
    LevelSelectManager levelSelectManager;

    // Start is called before the first frame update
    void Start()
    {

        // The order matters: InitRes and MapDetails both read objectNameInt, so the name must be
        // parsed first.
        GetNumberFromObjectName();
        InitRes();
        MapDetails();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void InitRes()
    {
        levelSelectManager = mapManager.GetComponent<LevelSelectManager>();
        // Maps 1 to 3 each have their own star sprite; every other number uses customStar.
        switch (objectNameInt)
        {
            case 1:
                currentStar = levelSelectManager.easyStar;
                break;
            case 2:
                currentStar = levelSelectManager.normalStar;
                break;
            case 3:
                currentStar = levelSelectManager.hardStar;
                break;
            default:
                currentStar = levelSelectManager.customStar;
                break;
        }
        completeStar = levelSelectManager.completeStar;
        lockedLine = levelSelectManager.lockedLines;
        unlockLine = levelSelectManager.unlockedLines;
    }
    void MapDetails()
    {
        StagePref Pref = new StagePref();
        int currentMap = Pref.GetMapLevel;
        // Seeds map level 1 when none is saved.
        if (currentMap == 0)
        {
            Pref.SetMapLevel = 1;
            currentMap = 1;
        }
        // A name without digits gives 0, which becomes an inert placeholder with no counter and no
        // clicks.
        if (objectNameInt != 0)
        {
            // For example, with saved map level 2, map 1 is unlocked with the unlocked line, map 2
            // is current with the locked line, and map 3 is locked.
            if (currentMap >= objectNameInt)
            {
                if (currentMap == objectNameInt)
                {
                    current.SetActive(true);
                    myLine.sprite = lockedLine;
                }
                else
                {
                    current.SetActive(false);
                    myLine.sprite = unlockLine;
                }
                MapLocked.enabled = false;
                myButton.interactable = true;

            }
            else
            {
                myLine.sprite = lockedLine;
                current.SetActive(false);
                MapLocked.enabled = true;
                myButton.interactable = false;

            }
            // Map 3 gets the broken line whatever its lock state, overriding the choice made
            // above.
            if (objectNameInt == 3)
            {
                myLine.sprite = levelSelectManager.brokenLines;
            }
            totalstages = Pref.GetSpecMapIdCountStage(objectNameInt);
            // Each stage is worth 3 stars, so a map with 8 stages shows a maximum of 24.
            totalstars = totalstages * 3;
            for (int i = 1; i <= totalstages; i++)
            {
                // owntotalstars is never reset, so this tally assumes MapDetails runs once per
                // object.
                owntotalstars += Pref.GetSpecMapStars(objectNameInt, i);
            }
            starCounterText.text = owntotalstars + " / " + totalstars;
            if (owntotalstars == totalstars)
                myStar.sprite = completeStar;
            else
                myStar.sprite = currentStar;
        }
        else
        {
            current.SetActive(false);
            starCounterText.text = "";
            myStar.sprite = currentStar;

            myButton.interactable = false;
        }
    }

    void GetNumberFromObjectName()
    {
        objectName = gameObject.name;
        if (Regex.IsMatch(objectName, @"\d+"))
        {
            // Only the first digit run counts; for example, "Map12Btn" gives 12.
            objectNameInt = int.Parse(Regex.Match(objectName, @"\d+").Value);
        }
        else
        {
            objectNameInt = 0;
        }
    }

    public void LoadScene()
    {
        int mapid = objectNameInt;
        StagePref Pref = new StagePref();
        StageScene scene = new StageScene();
        Pref.SetMapId = mapid;
        Pref.SetStageId = 1;
        // The stage difficulty is set equal to the map id.
        Pref.SetStageDiff = mapid;
        // Needs a scene object named SpriteManager; GameObject.Find returns null if none exists.
        GameObject.Find("SpriteManager").GetComponent<SpriteManager>().MakeSprite(mapid);
        scene.StageSelectScene();
    }
}
