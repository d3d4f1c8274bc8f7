/*
 * Drives three main-menu buttons (continue, level select and quit) as press-and-release controls.
 * A down handler claims the shared currentpress slot, shows the hover sprite and marks the pointer
 * as inside. The up handler acts only if its own button holds the slot and the pointer is still
 * inside, and the exit handler clears that button's flags. Start seeds saved progress through
 * StagePref and turns continue off when CheckContinue is false. Update frees the slot once all six
 * flags are false, and it restores the normal sprites while a flag is set but no button holds the
 * slot.
 */
using DataManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ContinueGame : MonoBehaviour
{
    int currPlayerMapId;
    public Sprite disableContinueSprite;
    public Sprite currContinueSprite;
    public Sprite hoverContinueSprite;
    public Sprite currLevelSelectSprite;
    public Sprite hoverLevelSelectSprite;
    public Sprite currExitSprite;
    public Sprite hoverExitSprite;
    public GameObject contBtn;
    public GameObject lvlselBtn;
    public GameObject quitBtn;
    public string currentpress;
    public string prevpress;
    public bool contdown;
    public bool contenter;
    public bool seldown;
    public bool selenter;
    public bool quitdown;
    public bool quitenter;
    public bool contpress;
    public bool selpress;
    public bool quitpress;
    // Start is called before the first frame update
    void Start()
    {
        StagePref Pref = new StagePref();
        // A saved map level of 0 is raised to 1, so later screens always see at least map 1.
        if (Pref.GetMapLevel == 0)
        {
            Pref.SetMapLevel = 1;
        }
        // Resets to map 1, stage 1 when no map id is stored (0), or when map 1 is selected and
        // CheckMapIdLevel is false.
        if ((!Pref.CheckMapIdLevel && Pref.GetMapId == 1) || Pref.GetMapId == 0)
        {
            Pref.SetMapId = 1;
            Pref.SetMapStageLevel = 1;
        }
        if (Pref.CheckContinue)
        {
            // Every continue handler is gated on this value being above 0, and values 1 to 3 later
            // route to the tutorial scene.
            currPlayerMapId = Pref.GetMapCurrentLevel;
        }
        else
        {
            // A value of 0 turns every continue handler into a no-op and leaves the disabled
            // sprite in place.
            currPlayerMapId = 0;
            contBtn.GetComponent<Image>().sprite = disableContinueSprite;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!contdown && !contenter && !seldown && !selenter && !quitdown && !quitenter)
        {
            currentpress = null;
        }
        else
        {
            if (currentpress == null)
            {
                if (currPlayerMapId > 0)
                    contBtn.GetComponent<Image>().sprite = currContinueSprite;
                lvlselBtn.GetComponent<Image>().sprite = currLevelSelectSprite;
                quitBtn.GetComponent<Image>().sprite = currExitSprite;
            }
        }
    }

    public void ContinueLevelDown()
    {
        // The button claims the slot only when no other button holds it. Calling the enter handler
        // at once means a release with no pointer movement still counts as a click.
        if (currPlayerMapId > 0 && currentpress == null)
        {
            currentpress = "continue";
            contdown = true;
            contBtn.GetComponent<Image>().sprite = hoverContinueSprite;
            ContinueLevelEnter();
        }
    }
    public void ContinueLevelEnter()
    {
        if (currPlayerMapId > 0 && currentpress == "continue")
        {
            contenter = true;
        }
    }

    public void ContinueLevelUp()
    {
        StageScene scene = new StageScene();
        if (currPlayerMapId > 0 && currentpress == "continue")
        {
            contBtn.GetComponent<Image>().sprite = currContinueSprite;
            contdown = false;
            // contdown was just set to false, so in practice only contenter decides whether the
            // scene loads.
            if (!contdown && contenter)
            {

                // For example, a stored level of 3 opens the tutorial scene and a stored level of
                // 4 opens the game scene.
                if (currPlayerMapId <= 3)
                {
                    scene.TutorialSCene();
                }
                else
                {
                    scene.GameScene();
                }

            }
        }
    }

    public void ContinueLevelExit()
    {
        // currentpress is left as it is here; Update releases it once every flag is false.
        if (currPlayerMapId > 0)
        {
            contenter = false;
            contdown = false;
            contBtn.GetComponent<Image>().sprite = currContinueSprite;
        }

    }

    public void LevelSelectDown()
    {
        if (currentpress == null)
        {
            currentpress = "levelselect";
            seldown = true;
            lvlselBtn.GetComponent<Image>().sprite = hoverLevelSelectSprite;
            LevelSelectEnter();
        }
    }
    public void LevelSelectEnter()
    {
        if (seldown)
        {
            selenter = true;
        }
    }
    public void LevelSelectUp()
    {
        StageScene scene = new StageScene();
        seldown = false;
        lvlselBtn.GetComponent<Image>().sprite = currLevelSelectSprite;
        // The currentpress check stops a release from firing level select when another button
        // claimed the slot.
        if (currentpress == "levelselect" && !seldown && selenter)
        {
            scene.LevelSelectScene();
        }

    }
    public void LevelSelectExit()
    {
        selenter = false;
        seldown = false;
        lvlselBtn.GetComponent<Image>().sprite = currLevelSelectSprite;
    }

    public void ExitGameDown()
    {
        if (currentpress == null)
        {
            currentpress = "quit";
            quitdown = true;
            quitBtn.GetComponent<Image>().sprite = hoverExitSprite;
            ExitGameEnter();
        }
    }
    public void ExitGameUp()
    {
        quitdown = false;
        quitBtn.GetComponent<Image>().sprite = currExitSprite;
        // Quits only if this button claimed the slot and the pointer is still inside it.
        if (currentpress == "quit" && !quitdown && quitenter)
        {
            Application.Quit();
        }
    }
    public void ExitGameEnter()
    {
        if (quitdown)
        {
            quitenter = true;
        }
    }

    public void QuitGameExit()
    {
        quitenter = false;
        quitdown = false;
        quitBtn.GetComponent<Image>().sprite = currExitSprite;
    }
}
