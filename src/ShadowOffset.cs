/*
 * Stores a rotation offset chosen from a direction name.
 */
using UnityEngine;

public class ShadowOffset : MonoBehaviour
{
    public GameObject shadow;
    public GameObject shadowDeath;
    public float offset;

    //determine where dead tile will slide to
    public void DeathShadowAdjust(string direction)
    {
        // Only "Left" (90), "Right" (-90) and "Up" (180) match, case-sensitively; any other
        // string, "Down" included, keeps the previous offset.
        switch(direction)
        {
            case "Left":
                offset = 90;
                break;
            case "Right":
                offset = -90;
                break;
            case "Up":
                offset = 180;
                break;
        }
    }
}
