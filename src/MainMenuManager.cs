using UnityEngine;
using Assets.Script.Common;
using Assets.Script.Main;
using Assets.Script.Data;
using UnityEngine.UI;

/// <summary>
/// Main menu: loads the profile once per run of the program, then offers a new game, the
/// running game (only when there is one), the settings and the thanks.
/// </summary>
public class MainMenuManager : MonoBehaviour {
    [SerializeField]
    private Button btnStart;
    [SerializeField]
    private Button btnContinue;
    [SerializeField]
    private Button btnSettings;
    [SerializeField]
    private Button btnThanks;

    void Awake () {
        if (GameManager.Instance.UserInfo == null)
        {
            GameManager.Instance.Init();
        }
        btnContinue.gameObject.SetActive(GameManager.Instance.UserInfo.HasRunningGame);
        btnStart.onClick.AddListener(() => { SceneHelper.SceneLoadAsync(SceneHelper.SCENE_SelectPlayer); });
        btnContinue.onClick.AddListener(Continue);
        btnSettings.onClick.AddListener(() => { SceneHelper.SceneLoadAsync(SceneHelper.SCENE_Settings); });
        btnThanks.onClick.AddListener(() => { SceneHelper.SceneLoadAsync(SceneHelper.SCENE_Thanks); });
    }

    private void Continue()
    {
        GameManager.Instance.PlayerInfo = UserData.LoadPlayer();
        SceneHelper.SceneLoadAsync(SceneHelper.SCENE_LoadBattle);
    }
}
