/*
 * On Start, assigns sprites from SpriteManager's GameSprite and PauseMenu sets to the background,
 * slider, info labels and pause panel of the game scene. It then colors the level and move labels
 * for the stored map id. It finds SpriteManager and the three label objects by name. A missing
 * sprite key makes the dictionary indexer throw KeyNotFoundException, which stops the rest of
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteController : MonoBehaviour
{
    // Start is called before the first frame update
    [Header("GameScene")]

    public SpriteRenderer gameBackground;

    [Header("Slider")]

    public SlideController SliderController;
    public Image SliderHandle;
    public Image sliderBg;

    [Header("GameInfo")]

    public Image moveLabel;
    public Image levelLabel;
    public Image pauseBtn;

    public Image pausePanel;
    public Image pauseResume;
    public Image pauseRetry;
    public Image pauseMenu;
    public Image pauseCornerTop;
    public Image pauseCornerBot;
    public Image pauseCircleTop;
    public Image pauseCircleBot;


    void Start()
    {
        SpriteManager sp = GameObject.Find("SpriteManager").GetComponent<SpriteManager>();
        DataManager.StagePref stagePref = new DataManager.StagePref();

        // The map id picks the label colors through LabelColorSet below.
        int mapId = stagePref.GetMapId;
        // init sprite

        sliderBg.sprite = sp.ListSprite["GameSprite"]["UI_SliderBg"];

        SliderController.dot = sp.ListSprite["GameSprite"]["UI_SliderDot"];
        SliderController.dotSelected = sp.ListSprite["GameSprite"]["UI_SliderDotSelected"];


        moveLabel.sprite = sp.ListSprite["GameSprite"]["UI_MovesLabel"];
        levelLabel.sprite = sp.ListSprite["GameSprite"]["UI_LevelLabel"];
        pauseBtn.sprite = sp.ListSprite["GameSprite"]["UI_PauseButton"];

        pausePanel.sprite = sp.ListSprite["PauseMenu"]["Pause_Panel"];
        pauseResume.sprite = sp.ListSprite["PauseMenu"]["Pause_Resume"];
        pauseRetry.sprite = sp.ListSprite["PauseMenu"]["Pause_Retry"];
        pauseMenu.sprite = sp.ListSprite["PauseMenu"]["Pause_Menu"];
        pauseCornerTop.sprite = sp.ListSprite["PauseMenu"]["Pause_Block_TopLeft"];
        pauseCornerBot.sprite = sp.ListSprite["PauseMenu"]["Pause_Block_BotRight"];
        pauseCircleTop.sprite = sp.ListSprite["PauseMenu"]["Pause_Circle_Play1"];
        pauseCircleBot.sprite = sp.ListSprite["PauseMenu"]["Pause_Circle_Play2"];
        gameBackground.sprite = sp.ListSprite["GameSprite"]["UI_BG"];
        

        // label colors

        Text levelText = GameObject.Find("LevelLabel").GetComponent<Text>();
        Text moveText = GameObject.Find("MovesLabelText").GetComponent<Text>();
        Text moveValueText = GameObject.Find("MovesLabelNumberText").GetComponent<Text>();

        // Color 1 goes to both captions and color 2 to the move count, so the number stands out
        // from its label.
        Color32 LabelColor1 = LabelColorSet(mapId, 1);
        Color32 LabelColor2 = LabelColorSet(mapId, 2);

        levelText.color = LabelColor1;
        moveText.color = LabelColor1;
        moveValueText.color = LabelColor2;
    }

    /// <summary>
    /// Choice 1 gives white for maps 1 to 3, and any other choice gives the map's second color; map
    /// 2 with choice 2, for example, gives (31, 66, 94). An unknown map id gives opaque black for
    /// both.
    /// </summary>
    Color32 LabelColorSet(int mapId, int choice)
    {
        switch (mapId)
        {
            // normal
            case 1:
                if (choice == 1)
                {
                    return new Color32(255, 255, 255, 255);
                }
                else
                {
                    return new Color32(204, 160, 160, 255);
                }

            // math
            case 2:
                if (choice == 1)
                {
                    return new Color32(255, 255, 255, 255);
                }
                else
                {
                    return new Color32(31, 66, 94, 255);
                }

            // korean
            case 3:
                if (choice == 1)
                {
                    return new Color32(255, 255, 255, 255);
                }
                else
                {
                    return new Color32(130, 34, 13, 255);
                }

            default:
                return new Color32(0, 0, 0, 255);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
