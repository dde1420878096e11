/*
 * Keeps the scene names used for navigation as static strings and loads a scene by name. Both load
 * methods start an asynchronous load through SceneManager and let the scene activate as soon as it
 * finishes, so they behave the same.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Script.Common
{
    public static class SceneHelper
    {
        public static string SCENE_MainMenu = "MainMenu";

        public static string SCENE_BattleScene = "BattleScene";

        public static string SCENE_SelectPlayer = "SelectPlayer";

        public static string SCENE_LoadBattle = "LoadBattleScene";

        public static string SCENE_Building = "BuildingScene";

        public static string SCENE_BuildingSet = "BuildingSetScene";

        public static string SCENE_Settings = "SettingScene";

        public static string SCENE_Thanks = "ThankScene";

        public static string SCENE_Collection = "CollectionScene";

        public static void SceneLoadAsync(string sceneName)
        {
            var op = SceneManager.LoadSceneAsync(sceneName);
            op.allowSceneActivation = true;
        }

        /// <summary>
        /// Despite its name, this also uses LoadSceneAsync and returns before the new scene is
        /// active.
        /// </summary>
        public static void SceneLoad(string sceneName)
        {
            var op = SceneManager.LoadSceneAsync(sceneName);
            op.allowSceneActivation = true;
        }
    }
}
