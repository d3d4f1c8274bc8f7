/*
 * Counts the level TextAssets under Resources/GameLevel and stores, through StagePref, both the
 * overall count and the count for the selected map. Escape returns to the previous scene.
 * StringExtensions provides the Before/After helpers used to read map ids out of asset names.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DataManager;

public class GameMapManager : MonoBehaviour
{

    public Sprite current;
    public Sprite disable;
    public Sprite complete;
    public Sprite completeStar;
    public Sprite disableStar;
    // Start is called before the first frame update
    void Start()
    {
        MapStarCounter();

        StagePref Pref = new StagePref();
        if (!Pref.CheckMapIdLevel && Pref.GetMapId == 1)
        {
            Pref.SetMapStageLevel = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            StageScene scene = new StageScene();
            scene.PrevScene();
        }
    }

    void MapStarCounter()
    {
        StagePref Pref = new StagePref();
        int totalPerMapid = 0;
        int total = 0;
        // The map id is the text after the last "M" and before the first "S". For example, "M2S5"
        // gives "2S5" and then "2". A failed parse leaves mapid at 0.
        foreach (var item in Resources.LoadAll("GameLevel", typeof(TextAsset)))
        {
            int mapid;
            int.TryParse(item.name.After("M").Before("S"), out mapid);
            if (mapid == Pref.GetMapId)
            {
                totalPerMapid = totalPerMapid + 1;
            }
            total = total + 1;
        }
        // The total includes assets from every map; TotalStarCounter reads it back as the overall
        // stage count.
        Pref.SetTotalStars = total;
        Pref.SetMapIdCountStage = totalPerMapid;


    }
}
public static class StringExtensions
{
    public static string Before(this string value, string a)
    {
        // Uses the first match and returns an empty string when the marker is absent.
        int posA = value.IndexOf(a);
        if (posA == -1)
        {
            return "";
        }
        return value.Substring(0, posA);
    }

    public static string After(this string value, string a)
    {
        // Uses the last match and returns an empty string when the marker is absent or ends the
        // string.
        int posA = value.LastIndexOf(a);
        if (posA == -1)
        {
            return "";
        }
        int adjustedPosA = posA + a.Length;
        if (adjustedPosA >= value.Length)
        {
            return "";
        }
        return value.Substring(adjustedPosA);
    }
}
