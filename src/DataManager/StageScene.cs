using FBDataManager;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DataManager
{
    /// <summary>
    /// Scene switches record the target name as the last scene, both in analytics and in
    /// PlayerPrefs, before loading.
    /// </summary>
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
        public void LevelSelectScene()
        {
            LastSceneActivity("LevelSelect");
            // The recorded name "LevelSelect" differs from the loaded scene "LevelSelect_Simple";
            // analytics and the stored last scene use the recorded name.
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
        private void LastSceneActivity(string SceneName)
        {        
            FBDataManager.FBData FBSceneTest = new FBDataManager.FBData();
            DataManager.StagePref datapref = new DataManager.StagePref();
            FBSceneTest.LogPlayerLastActivityTestEvent(SceneName);
            datapref.SetLastScene = SceneName;
        }

        public void PrevScene()
        {
            FBData FBSceneTest = new FBData();
            // Takes the scene one build index back; the first scene has none before it.
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                return;
            }
            string path = SceneUtility.GetScenePathByBuildIndex(SceneManager.GetActiveScene().buildIndex - 1);
            int i1 = path.LastIndexOf('/') + 1;
            string filenameNQ = path.Substring(i1);
            // Strips the folder and extension, so "Assets/Scenes/MainMenu.unity" becomes
            // "MainMenu".
            int i2 = filenameNQ.LastIndexOf('.');
            FBSceneTest.LogPlayerLastActivityTestEvent(filenameNQ.Substring(0, i2));
            new StagePref().SetLastScene = filenameNQ.Substring(0, i2);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
        public void RetryScene()
        {
            // Reloads the active scene by name, resetting its state.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
