/*
 * Plays a level-up celebration and lets the player pick one of two randomly drawn level effects.
 * Init stores the level, effect pool and managers. GetSkill then filters and shuffles the pool
 * into currentSkills, InitShow resets every visual to its hidden start state and wires the two
 * buttons, and the show coroutine animates everything in and labels the buttons from the first two
 * drawn effects. A click runs the matching effect against the player's effect list and starts
 * hide, which animates everything out and ends in DestorySelf, raising OnClose before the object
 * is destroyed.
 */
using Assets.Script.Common;
using Assets.Script.PlayerLevelEffect;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UI = UnityEngine.UI;
using AnimationHelper = UnityEngine.AnimationHelper;
public class LevelUpScript : MonoBehaviour
{
    public SpriteRenderer mask;
    public Image levelBorder;
    public Text levelNum;
    public Image leftWing;
    public Image rightWing;
    public Image leftSmallWing;
    public Image rightSmallWing;
    public Image smallBanner;
    public Image bigBanner;
    public Text levelUpText;
    public Image rotatelight;
    public Image rotate;
    public ParticleSystem ps;

    public Button btnSkill1;
    public Text skill1;
    public Button btnSkill2;
    public Text skill2;
    public GameObject selectSkillText;

    public AudioClip levelupClip;

    List<BaseLevelEffect> levelEffects = new List<BaseLevelEffect>();

    int Level;
    BattleManager battleManager;
    Assets.Script.Main.GameManager gameManager;


    /// <summary>
    /// Order matters: GetSkill must fill currentSkills before show reads its first two entries for
    /// the button labels.
    /// </summary>
    public void Init(int level, List<BaseLevelEffect> effects, BattleManager _battleManager, Assets.Script.Main.GameManager _gameManager)
    {
        Level = level;
        levelEffects = effects;
        battleManager = _battleManager;
        gameManager = _gameManager;
        GetSkill();
        InitShow();
        StartCoroutine(show());
    }

    void InitShow()
    {
        AnimationHelper.Hide(mask);

        // Collapsed to zero so show can scale the border up to one with an overshooting ease.
        levelBorder.transform.localScale = Vector3.zero;
        levelNum.text = Level.ToString();

        UI.AnimationHelper.Hide(leftWing);
        // Wings start tilted 30 degrees, mirrored on the right, so show can swing them back to
        // level.
        leftWing.transform.localRotation = Quaternion.Euler(0, 0, 30);

        UI.AnimationHelper.Hide(rightWing);
        rightWing.transform.localRotation = Quaternion.Euler(0, 0, -30);

        UI.AnimationHelper.Hide(leftSmallWing);
        // Small wings start tucked in at x ±90; show slides them out to ±120 and hide brings them
        // back here.
        leftSmallWing.transform.localPosition = new Vector3(-90, -50);

        UI.AnimationHelper.Hide(rightSmallWing);
        rightSmallWing.transform.localPosition = new Vector3(90, -50);

        UI.AnimationHelper.Hide(smallBanner);
        smallBanner.transform.localPosition = new Vector3(5, 0);

        UI.AnimationHelper.Hide(bigBanner);
        UI.AnimationHelper.Hide(levelUpText);
        UI.AnimationHelper.Hide(rotatelight);
        UI.AnimationHelper.Hide(rotate);

        ps.Stop();

        // Buttons are flattened to zero height and the prompt to zero width; show scales those
        // axes back to 1 to reveal them.
        btnSkill1.transform.localScale = new Vector3(1, 0, 0);
        btnSkill2.transform.localScale = new Vector3(1, 0, 0);
        selectSkillText.transform.localScale = new Vector3(0, 1, 0);
        btnSkill1.onClick.AddListener(setSkill1);
        btnSkill2.onClick.AddListener(setSkill2);
    }

    private void setSkill2()
    {
        // Runs the second drawn effect against the player's own effect list; hide then disables
        // both buttons so only one choice is applied.
        currentSkills[1].Run(Assets.Script.Main.GameManager.Instance.PlayerInfo.LvStatus.EffectList, battleManager, gameManager, gameManager.PlayerInfo.Playerclass);
        StartCoroutine(hide());
    }

    private void setSkill1()
    {
        currentSkills[0].Run(Assets.Script.Main.GameManager.Instance.PlayerInfo.LvStatus.EffectList, battleManager, gameManager, gameManager.PlayerInfo.Playerclass);
        StartCoroutine(hide());
    }

    /// <summary>
    /// Timeline from start: mask, sound and border at 0 s; banners and rotating lights at 0.2 s;
    /// large wings at 0.3 s; small wings, particles and small banner at 0.5 s; buttons and prompt
    /// at 0.8 s.
    /// </summary>
    IEnumerator show()
    {
        AnimationHelper.Show(mask, 0.2f, 0f, 0.8f);
        GameObjectAudioHelper.PlayClipOneShot(this, levelupClip);

        LeanTween.scale(levelBorder.gameObject, Vector3.one, 0.3f)
            .setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(0.2f);

        UI.AnimationHelper.Show(bigBanner, 1f, 0f, 1f);
        UI.AnimationHelper.Show(levelUpText, 1f, 0f, 1f);
        UI.AnimationHelper.Show(rotatelight, 0.5f, 0f, 1f);
        UI.AnimationHelper.Show(rotate, 0.5f, 0f, 1f);

        rotateShake();

        yield return new WaitForSeconds(0.1f);
        UI.AnimationHelper.Show(leftWing, 0.3f, 0f, 1f);
        UI.AnimationHelper.Show(rightWing, 0.3f, 0f, 1f);
        // One angle is tweened from 30 to 0 and applied with opposite signs, so both wings swing
        // symmetrically; easeOutBack lets them overshoot level briefly.
        LeanTween.value(30, 0, 0.5f)
            .setOnUpdate((float val) =>
            {
                leftWing.transform.localRotation = Quaternion.Euler(0, 0, val);
                rightWing.transform.localRotation = Quaternion.Euler(0, 0, -val);
            })
            .setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(0.2f);

        UI.AnimationHelper.Show(leftSmallWing, 0.5f, 0f, 1f);
        UI.AnimationHelper.Show(rightSmallWing, 0.5f, 0f, 1f);
        LeanTween.moveLocal(leftSmallWing.gameObject, new Vector3(-120, -70), 0.5f);
        LeanTween.moveLocal(rightSmallWing.gameObject, new Vector3(120, -70), 0.5f);
        ps.Play();

        UI.AnimationHelper.Show(smallBanner, 0.3f, 0, 1f);

        LeanTween.moveLocal(smallBanner.gameObject, new Vector3(5, -150), 0.5f)
            .setEase(LeanTweenType.easeOutBack);

        // Labels are filled while the buttons are still collapsed, so the text is already in place
        // when they expand.
        skill1.text = currentSkills[0].Param.GetDesc();
        skill2.text = currentSkills[1].Param.GetDesc();

        yield return new WaitForSeconds(0.3f);

        LeanTween.scaleY(btnSkill1.gameObject, 1f, 0.3f);
        LeanTween.scaleY(btnSkill2.gameObject, 1f, 0.3f);
        LeanTween.scaleX(selectSkillText.gameObject, 1f, 0.3f);
    }

    /// <summary>
    /// Reverses show over about 1.15 s of waits (0.1 + 0.25 + 0.3 + 0.5) before DestorySelf runs.
    /// </summary>
    IEnumerator hide()
    {
        // Disabling the Button components stops a second click from running another effect while
        // the panel animates out.
        btnSkill1.enabled = false;
        btnSkill2.enabled = false;

        LeanTween.scaleY(btnSkill1.gameObject, 0, 0.3f);
        LeanTween.scaleY(btnSkill2.gameObject, 0, 0.3f);
        LeanTween.scaleX(selectSkillText.gameObject, 0, 0.3f);

        UI.AnimationHelper.Hide(smallBanner, 0.5f);
        LeanTween.moveLocal(smallBanner.gameObject, new Vector3(5, 0), 0.5f)
           .setEase(LeanTweenType.easeInOutElastic);
        yield return new WaitForSeconds(0.1f);
        UI.AnimationHelper.Hide(leftWing, 0.5f);
        UI.AnimationHelper.Hide(rightWing, 0.5f);
        // Uses the same mirrored angle as show, now going from 0 to -45, so the wings fold the
        // other way as they fade.
        LeanTween.value(0, -45, 0.5f)
            .setOnUpdate((float val) =>
            {
                leftWing.transform.localRotation = Quaternion.Euler(0, 0, val);
                rightWing.transform.localRotation = Quaternion.Euler(0, 0, -val);
            })
            .setEase(LeanTweenType.easeInBack);

        yield return new WaitForSeconds(0.25f);

        UI.AnimationHelper.Hide(leftSmallWing, 0.3f);
        UI.AnimationHelper.Hide(rightSmallWing, 0.3f);
        LeanTween.moveLocal(leftSmallWing.gameObject, new Vector3(-90, -50), 0.3f);
        LeanTween.moveLocal(rightSmallWing.gameObject, new Vector3(90, -50), 0.3f);
        ps.Stop();
        UI.AnimationHelper.Hide(rotatelight, 0.5f);
        UI.AnimationHelper.Hide(rotate, 0.5f);

        yield return new WaitForSeconds(0.3f);
        UI.AnimationHelper.Hide(bigBanner, 0.3f);
        UI.AnimationHelper.Hide(levelUpText, 0.3f);

        LeanTween.scale(levelBorder.gameObject, Vector3.zero, 0.3f);
        AnimationHelper.Hide(mask, 0.5f, 0f, 0f);

        yield return new WaitForSeconds(0.5f);
        DestorySelf();
    }
    int ltid;
    /// <summary>
    /// Spins the rotate image once every 10 s and restarts itself on completion, looping until
    /// cancelled; ltid always holds the current cycle's id so DestorySelf can stop the loop.
    /// </summary>
    private void rotateShake()
    {
        var lt = LeanTween.value(0, 360, 10f)
        .setOnUpdate(val =>
            {
                rotate.transform.localRotation = Quaternion.Euler(0, 0, val);
            })
            .setOnComplete(() =>
            {
                rotateShake();
            });
        ltid = lt.id;
    }
    public void DestorySelf()
    {
        // Listeners are notified before the spin tween is cancelled and the object destroyed.
        OnClose?.Invoke(this);

        LeanTween.cancel(ltid);
        Destroy(gameObject);
    }

    public delegate void LevelUpStatusChange(LevelUpScript sender);

    public event LevelUpStatusChange OnClose;

    /// <summary>
    /// An effect qualifies when the player's current level from GameManager lies within its
    /// ShowLevelRange, inclusive at both ends (range 3..5 admits 3, 4 and 5). An OnlyOnce effect is
    /// skipped once an effect with the same EffectName is in the player's list.
    /// </summary>
    public void GetSkill()
    {
        var currentLevel = Assets.Script.Main.GameManager.Instance.PlayerInfo.LvStatus.Lv;
        var currentSelectedSkill = Assets.Script.Main.GameManager.Instance.PlayerInfo.LvStatus.EffectList;
        for (int i = 0; i < levelEffects.Count; i++)
        {
            if (levelEffects[i].ShowLevelRange.x <= currentLevel && currentLevel <= levelEffects[i].ShowLevelRange.y)
            {
                if (levelEffects[i].OnlyOnce && currentSelectedSkill.Find(t => t.EffectName == levelEffects[i].Param.EffectName) != null)
                    continue;
                currentSkills.Add(levelEffects[i]);
            }
        }
        // Sorting by a fresh Guid per item shuffles the candidates; at least two must pass the
        // filter, since the first two are indexed directly.
        currentSkills = currentSkills.OrderBy(x => Guid.NewGuid()).ToList();
        // Only the two effects offered to the player get their templates generated.
        currentSkills[0].GenerateTemplate(battleManager, gameManager);
        currentSkills[1].GenerateTemplate(battleManager, gameManager);
    }

    List<BaseLevelEffect> currentSkills = new List<BaseLevelEffect>();
}
