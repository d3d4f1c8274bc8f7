using DataManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows earned stars against the maximum for the selected map.
/// </summary>
public class StarCounter : MonoBehaviour
{
    Text starText;
    public int totalstars;
    public int totalstages;
    public int owntotalstars;
    // Start is called before the first frame update
    void Start()
    {
        StagePref Pref = new StagePref();
        totalstages = Pref.GetMapIdCountStage;
        // Three stars per stage; for example, 10 stages show out of 30.
        totalstars = totalstages * 3;
        for (int i = 1; i <= totalstages; i++)
        {
            owntotalstars += Pref.GetMapStars(i);
        }
        starText = GameObject.Find("StarsCounts/StarText").GetComponent<Text>();
        starText.text = owntotalstars + " / " + totalstars;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
