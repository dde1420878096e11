using UnityEngine;
using Assets.Script.Common;
using UnityEngine.UI;

/// <summary>
/// Thank-you screen; its only button returns to the main menu.
/// </summary>
public class ThankSceneManager : MonoBehaviour {
    public Button btnback;
    // Use this for initialization
    void Start () {
        btnback.onClick.AddListener(back);
	}
    private void back()
    {
        SceneHelper.SceneLoadAsync(SceneHelper.SCENE_MainMenu);
    }
	// Update is called once per frame
	void Update () {
		
	}
}
