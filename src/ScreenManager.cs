/*
 * Shows and hides the pause panel by turning its own object on and off, and hands retry and the
 * return to the main menu to StageScene.
 */
using DataManager;
using UnityEngine;

/// <summary>
/// The game scene's pause panel.
/// </summary>
public class ScreenManager : MonoBehaviour
{
    public void Pause()
    {
        gameObject.SetActive(true);
    }

    public void Resume()
    {
        gameObject.SetActive(false);
    }

    public void Retry()
    {
        new StageScene().RetryScene();
    }

    public void Menu()
    {
        new StageScene().MainMenuScene();
    }
}
