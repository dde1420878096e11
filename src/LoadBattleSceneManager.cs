using UnityEngine;
using Assets.Script.Common;

/// <summary>
/// Loading screen between a run's scenes; it only goes on to the battle.
/// </summary>
public class LoadBattleSceneManager : MonoBehaviour {
    void Start () {
        SceneHelper.SceneLoadAsync(SceneHelper.SCENE_BattleScene);
    }
}
