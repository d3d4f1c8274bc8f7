/*
 * Adds up owned stars over every stage of every map and shows them against 3 stars per stage. The
 * loop walks (map, stage) pairs in order, using the overall stage count stored by GameMapManager
 * and the per-map counts from StagePref.
 */
using DataManager;
using UnityEngine;
using UnityEngine.UI;

public class TotalStarCounter : MonoBehaviour
{

    Text starText;
    public int totalstars;
    public int totalstages;
    public int owntotalstars;
    // Start is called before the first frame update
    void Start()
    {
        StagePref Pref = new StagePref();
        totalstages = Pref.GetTotalStars;
        int total;
        int mapid = 1;
        int stageid = 1;
        totalstars = Pref.GetTotalStars * 3;
        // For example, if map 1 has 2 stages, the first iterations read (1,1) and (1,2), and then
        // the loop moves on to map 2, stage 1.
        for (int i = 1; i <= totalstages; i++)
        {
            total = Pref.GetSpecMapIdCountStage(mapid);
            if (stageid < total)
            {
                owntotalstars += Pref.GetSpecMapStars(mapid, stageid);
                stageid++;
            }
            else
            {
                owntotalstars += Pref.GetSpecMapStars(mapid, stageid);
                // Reaching the map's last stage wraps to stage 1 of the next map.
                stageid = 1;
                mapid++;
            }
        }
        starText = GameObject.Find("StarsCounts/StarText").GetComponent<Text>();
        starText.text = owntotalstars + " / " + totalstars;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
