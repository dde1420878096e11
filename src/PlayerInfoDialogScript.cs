/*
 * Shows a dialog with the player's level, experience progress and level effects. It slides down
 * from y 25 over a darkening mask, and on close slides back up before raising OnClose and
 * destroying itself.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using Assets.Script.PlayerLevelEffect;


using System;
using UnityEngine;
using UnityEngine.UI;
using AnimationHelper = UnityEngine.AnimationHelper;
public class PlayerInfoDialogScript : MonoBehaviour
{
    public delegate void dialogStatusDelegate(PlayerInfoDialogScript sender);

    public event dialogStatusDelegate OnClose;
    public Text lvText;
    public Image expBar;
    public Text expText;
    public Transform skillContainer;
    public GameObject skillPrefab;
    public Button btnClose;

    public SpriteRenderer mask;
    float maskAlpha;

    public void Init()
    {
        lvText.text = Local.GetCommonText(CommonText.Level) + ":" + GameManager.Instance.PlayerInfo.LvStatus.Lv;
        // percent is used as a 0..1 fraction: it scales the bar on x and is shown truncated, so
        // 0.456 gives "45%".
        var percent = LevelManager.CheckExpPercent(GameManager.Instance.PlayerInfo.LvStatus.Lv,
            GameManager.Instance.PlayerInfo.LvStatus.Exp);

        expBar.transform.localScale = new Vector3(percent, 1);
        expText.text = (int)(percent * 100) + "%";
        btnClose.onClick.AddListener(close);
        loadSkillShow();
        transform.position = new Vector3(0, 25);
        // The field is replaced by a clone of the referenced mask, so the dialog fades its own
        // copy.
        mask = Instantiate(mask) as SpriteRenderer;
        maskAlpha = 0.8f;
        AnimationHelper.Hide(mask);
        show();
    }

    void loadSkillShow()
    {
        // The first row always states the default experience gain from GetExpMin; one row follows
        // for each effect in the player's list.
        setSkillContent(String.Format(Local.GetPlayerLevelEffectText(PlayerLevelEffectText.DefaultExpGetNum),
            GameManager.Instance.PlayerInfo.LvStatus.GetExpMin));
        foreach (var param in GameManager.Instance.PlayerInfo.LvStatus.EffectList)
        {
            setSkillContent(param.GetDesc());
        }
    }

    void setSkillContent(string content)
    {
        var go = Instantiate(skillPrefab);

        var t = go.GetComponentInChildren<Text>();
        t.text = content;
        go.transform.SetParent(skillContainer);
        // Scale is reset to one after reparenting under the container.
        go.transform.localScale = Vector3.one;
    }

    void show()
    {
        AnimationHelper.Show(mask, 0.3f, 0, maskAlpha);
        LeanTween.moveY(gameObject, 0, 0.3f);
    }

    void close()
    {
        // Fades the mask from 0.8 to 0 while the panel slides back to y 25; OnClose fires only
        // once the slide completes.
        AnimationHelper.ChangeAlpha(mask, 0.3f, 0, 0.8f, 0);
        LeanTween.moveY(transform.gameObject, 25, 0.3f).setOnComplete(() =>
        {
            OnClose?.Invoke(this);
            Destroy(gameObject, 0.1f);
        });
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
