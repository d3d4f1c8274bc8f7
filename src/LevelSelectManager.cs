using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the shared sprites that map tiles read while they initialize.
/// </summary>
public class LevelSelectManager : MonoBehaviour
{
    public Sprite easyStar;
    public Sprite normalStar;
    public Sprite hardStar;
    public Sprite completeStar;
    public Sprite customStar;
    public Sprite unlockedLines;
    public Sprite lockedLines;
    public Sprite brokenLines;
    // Start is called before the first frame update
    void Start()
    {

    }
}
