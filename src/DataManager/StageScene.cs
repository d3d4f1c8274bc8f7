/*
 * Loads named scenes through SceneManager. Every method except RetryScene first records a scene
 * name in two places: an FBData Last Activity event and StagePref's lastscene key. FBData later
 * reads that key back when reporting the last visited scene.
 */
using FBDataManager;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DataManager
{
    public class StageScene
    {
        public string LastScene;

        public void TutorialSCene()
        {
            LastSceneActivity("LevelTutorial");
            SceneManager.LoadScene("LevelTutorial");
        }
        public void GameScene()
        {
            LastSceneActivity("GameScene");
            SceneManager.LoadScene("GameScene");
        }
        /// <summary>
        /// Records "LevelSelect" but loads "LevelSelect_Simple", so the stored lastscene differs
        /// from the loaded scene's name here.
        /// </summary>
        public void LevelSelectScene()
        {
            LastSceneActivity("LevelSelect");
            SceneManager.LoadScene("LevelSelect_Simple");
        }
        public void StageSelectScene()
        {
            LastSceneActivity("StageSelect");
            SceneManager.LoadScene("StageSelect");
        }
        public void MainMenuScene()
        {
            LastSceneActivity("MainMenu");
            SceneManager.LoadScene("MainMenu");
        }
        /// <summary>
        /// Logs the event and then stores the name. The caller loads the scene only after both are
        /// done.
        /// </summary>
        private void LastSceneActivity(string SceneName)
        {        
            FBDataManager.FBData fbData = new FBDataManager.FBData();
            DataManager.StagePref datapref = new DataManager.StagePref();
            fbData.LogPlayerLastActivityTestEvent(SceneName);
            datapref.SetLastScene = SceneName;
        }

        public void PrevScene()
        {
            FBData fbData = new FBData();
            // Takes the scene one build index back; the first scene has none before it.
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                return;
            }
            // Cuts the name between the last '/' and the last '.', so
            // "Assets/Scenes/MainMenu.unity" becomes "MainMenu". That name is both logged and
            // stored before the load.
            string path = SceneUtility.GetScenePathByBuildIndex(SceneManager.GetActiveScene().buildIndex - 1);
            int nameStart = path.LastIndexOf('/') + 1;
            string fileName = path.Substring(nameStart);
            int extensionStart = fileName.LastIndexOf('.');
            fbData.LogPlayerLastActivityTestEvent(fileName.Substring(0, extensionStart));
            new StagePref().SetLastScene = fileName.Substring(0, extensionStart);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
        /// <summary>
        /// Reloads the active scene by name without logging anything or updating lastscene.
        /// </summary>
        public void RetryScene()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
