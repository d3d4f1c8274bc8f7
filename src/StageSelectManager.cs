/*
 * Renders one stage slot on the stage-select page. PageManager sets StageNo and Mybutton and then
 * calls MakeButton, which compares StageNo with the saved stage level to show the slot as current,
 * done or disabled. Done slots show the stage number and their star rating, and LoadScene stores
 * the chosen stage before opening the tutorial or game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DataManager;

public class StageSelectManager : MonoBehaviour
{
    string objectName;
    [SerializeField]
    private int stageNo;
    public int StageNo
    {
        get { return stageNo; }
        set { stageNo = value; }
    }
    private bool mybutton;
    public bool Mybutton
    {
        get { return mybutton; }
        set { mybutton = value; }
    }
    Button button;
    int lvlComplete;
    GameMapManager gameMapManager;
    public GameObject starManager;
    void DisplayImage(Sprite displaySprite)
    {
        // Show sprite on the button
        gameObject.GetComponent<Image>().sprite = displaySprite;
    }
    void Start()
    {

    }
    void Update()
    {

    }
    public void MakeButton()
    {
        // Needs a scene object named MapManager that holds the sprites.
        gameMapManager = GameObject.Find("MapManager").GetComponent<GameMapManager>();
        StagePref Pref = new StagePref();
        button = gameObject.GetComponent<Button>();
        objectName = gameObject.name;
        lvlComplete = Pref.GetMapStageLevel;
        int totalstar = Pref.GetMapStars(StageNo);
        if (Mybutton)
        {
            // For example, with a saved level of 5, stage 5 is current, stages 1 to 4 are done
            // with stars, and stage 6 onwards is disabled.
            if (lvlComplete >= StageNo)
            {
                if (lvlComplete == StageNo)
                {
                    MakeStageBtn("Current", gameMapManager.current);
                }
                else
                {
                    MakeStageBtn("Done", gameMapManager.complete);
                    MakeStar(totalstar);
                }
            }
            else
            {
                MakeStageBtn("disable", gameMapManager.disable);
            }
        }
        else
        {
            // An empty slot hides its image, label and stars but leaves the GameObject active.
            gameObject.GetComponent<Image>().enabled = false;
            GameObject.Find(objectName + "/StageText").GetComponent<Text>().enabled = false;
            starManager.SetActive(false);
        }
    }


    /// <summary>
    /// For example, 2 stars give Star1 and Star2 the complete sprite and Star3 the disabled sprite.
    /// </summary>
    void MakeStar(int totalStageStar)
    {
        for (int i = 1; i <= 3; i++)
        {
            if (totalStageStar >= i)
            {
                GameObject.Find(objectName + "/Star/Star" + i).GetComponent<Image>().sprite = gameMapManager.completeStar;
            }
            else
            {
                GameObject.Find(objectName + "/Star/Star" + i).GetComponent<Image>().sprite = gameMapManager.disableStar;
            }
        }
    }

    void MakeStageBtn(string stageStatus, Sprite myImage)
    {
        // The label is found by path under this object's name, so scene names must be unique.
        Text myText = GameObject.Find(objectName + "/StageText").GetComponent<Text>();
        Image myBtnImage = gameObject.GetComponent<Image>();
        if (stageStatus == "Done" || stageStatus == "Current")
        {
            myBtnImage.enabled = true;
            button.interactable = true;
            myBtnImage.color = BtnColor("enabled");
            if (stageStatus == "Done")
            {
                myText.enabled = true;
                myText.text = StageNo.ToString();
                starManager.SetActive(true);
            }
            else
            {
                // A current stage shows only its sprite, with no number and no stars.
                myText.enabled = false;
                starManager.SetActive(false);
            }
        }
        else
        {
            myText.enabled = false;
            button.interactable = false;
            starManager.SetActive(false);
            myBtnImage.enabled = true;
            myBtnImage.color =BtnColor("disabled");
        }
        DisplayImage(myImage);
    }
    Color32 BtnColor(string btnStatus)
    {
        switch (btnStatus)
        {
            case "enabled":
                return new Color32(255, 255, 255, 255);
            default:
                return new Color32(255, 255, 255, 255);
        }
    }
    public void LoadScene()
    {
        StagePref Pref = new StagePref();
        StageScene scene = new StageScene();
        Pref.SetMapCurrentLevel = StageNo;
        int mapid = Pref.GetMapId;
        // Only stages 1 to 3 of map 1 open the tutorial scene.
        if (StageNo <= 3 && mapid == 1)
        {
            scene.TutorialSCene();
        }
        else
        {
            scene.GameScene();
        }
    }
}
