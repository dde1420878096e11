/*
 * Settings screen. It shows the coin total, binds two toggles to the music and sound-effect flags
 * in GameManager's config, and animates the controls in and out. Each toggle change is saved at
 * once, and a music change also asks the menu's background object to play its menu music. Back
 * disables the controls, shrinks them and then loads the main menu.
 */
using UnityEngine;
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine.UI;
using Assets.Script.Data;

public class SettingSceneManager : MonoBehaviour {
    [SerializeField]
    private Text CoinNum;
    [SerializeField]
    private Toggle cbMusic;
    [SerializeField]
    private Toggle cbEffect;
    [SerializeField]
    private Button btnBack;
    private AudioSource Audio;
    // Use this for initialization
    void Awake () {
        CoinNum.text = GameManager.Instance.UserInfo.Coin.ToString().PadLeft(5, '0');
        Init();
    }
    private  void Init()
    {
        // Toggles take their saved values before listeners are added, so setting isOn here does
        // not trigger a save.
        cbMusic.isOn = GameManager.Instance.Config.NeedMusic;
        cbEffect.isOn = GameManager.Instance.Config.NeedSoundEffect;
        cbMusic.onValueChanged.AddListener((bool value) => { OnMusicChanged(value); });
        cbEffect.onValueChanged.AddListener((bool value) => { OnEffectChanged(value); });
        btnBack.onClick.AddListener(Back);
        // The zero-length tween collapses the three controls to zero height at once; the next one
        // grows them to full height over 0.3 seconds.
        LeanTween.value(1f, 0f, 0).setOnUpdate((float y) =>
        {
            cbMusic.transform.localScale = new Vector3(1, y);
            cbEffect.transform.localScale = new Vector3(1, y);
            btnBack.transform.localScale = new Vector3(1, y);
        });
        LeanTween.value(0, 1f, 0.3f).setOnUpdate((float y) =>
        {
            cbMusic.transform.localScale = new Vector3(1, y);
            cbEffect.transform.localScale = new Vector3(1, y);
            btnBack.transform.localScale = new Vector3(1, y);
        });
    }
    private void Back()
    {
        // Controls are disabled first, so no toggle change or second back can happen during the
        // 0.3-second shrink; the main menu loads when it completes.
        cbMusic.enabled = false;
        cbEffect.enabled = false;
        btnBack.enabled = false;
        LeanTween.value(1f, 0f, 0.3f).setOnUpdate((float y) =>
        {
            cbMusic.transform.localScale = new Vector3(1, y);
            cbEffect.transform.localScale = new Vector3(1, y);
            btnBack.transform.localScale = new Vector3(1, y);
        }).setOnComplete(()=> { SceneHelper.SceneLoadAsync(SceneHelper.SCENE_MainMenu); });
    }

    private void OnEffectChanged(bool value)
    {
        GameManager.Instance.Config.NeedSoundEffect = value;
        UserData.SaveConfig(GameManager.Instance.Config);
    }
    private void OnMusicChanged(bool value)
    {
        GameManager.Instance.Config.NeedMusic = value;
        UserData.SaveConfig(GameManager.Instance.Config);
        // The object tagged MainBack may be absent; the menu music is asked for only when it
        // exists, after the new setting is saved.
        if(GameObject.FindGameObjectWithTag("MainBack")!=null)
        {
            MainBackManager mmc = GameObject.FindGameObjectWithTag("MainBack").GetComponent<MainBackManager>();
            mmc.PlayMenuMusic();
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
