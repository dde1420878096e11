/*
 * Shows a game-over ad button only when TGSDK reports an ad is ready for that scene. One click
 * hides the button, registers the close callback and plays the ad.
 */
using Together;

using UnityEngine;
using UnityEngine.UI;
using Assets.Script.AD;
public class YomobScript: MonoBehaviour {
    public Button btn;
    void Awake()
    {
        btn.transform.localScale = new Vector3(1, 0);
        if (TGSDK.CouldShowAd(ADManager.YomobScene_GameOver_ID))
        {
            LeanTween.scaleY(btn.gameObject, 1, 0.3f);
            btn.onClick.AddListener(showAD);
        }
    }

    void showAD()
    {
        // Clearing the listeners makes the button act on one click only.
        btn.onClick.RemoveAllListeners();
        LeanTween.scaleY(btn.gameObject, 0, 0.3f);
        TGSDK.AdCloseCallback = OnAdClose;
        TGSDK.ShowAd(ADManager.YomobScene_GameOver_ID);
    }

    public void OnAdClose(string scene, string name, bool award)
    {
        Debug.Log("ad result:" + award);
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
