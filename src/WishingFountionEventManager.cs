/*
 * Runs the wishing-fountain event. The caption shows for 1.5s, then shrinks, and its completion
 * callback rolls a result with GetResult. On success the player's max HP rises and they may be
 * healed by a share of the new maximum, with a green message. On failure a fail message plays. The
 * button appears afterwards and raises OnOver when clicked.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WishingFountionEventManager : MonoBehaviour
{
    [SerializeField]
    private Text content;
    [SerializeField]
    private Button btn;
    [SerializeField]
    private AudioClip successClip;
    [SerializeField]
    private AudioClip failClip;

    private AudioSource Audio;

    void Awake()
    {
        Audio = gameObject.AddComponent<AudioSource>();
        LeanTween.scaleY(btn.gameObject, 0, 0);
        LeanTween.scaleY(content.gameObject, 0, 0);
        StartCoroutine(showcontent());
        btn.onClick.AddListener(Over);
    }

    void Over()
    {
        if (OnOver != null) OnOver(this);
    }

    IEnumerator showcontent()
    {
        LeanTween.scaleY(content.gameObject, 1, 0.25f);
        yield return new WaitForSeconds(1.5f);

        LeanTween.scaleY(content.gameObject, 0, 0.25f).setOnComplete(() =>
        {
            int addHpMax = 0;
            float healRate = 0;
            bool isSuccess = GetResult(out addHpMax, out healRate);
            if (!isSuccess)
            {
                AudioHelper.PlayOneShot(Audio, failClip);
                content.text = Local.GetCommonText(CommonText.WishingResult_Fail);
            }
            else
            {
                AudioHelper.PlayOneShot(Audio, successClip);
                content.color = new Color(0, 135f / 255, 0, 1);
                content.text = string.Format(Local.GetCommonText(CommonText.WishingResult_Success), addHpMax);

                // HpMax is raised before computing the heal, so the rate applies to the new
                // maximum.
                GameManager.Instance.PlayerInfo.HpMax += addHpMax;
                // The heal is truncated by the int cast. For example, level 5 with HpMax 40
                // becomes 50 and heals 25. Below level 3 the rate is 0, so nothing is healed.
                int hp = (int)(GameManager.Instance.PlayerInfo.HpMax * healRate);
                GameManager.Instance.PlayerInfo.AddCombatHp(hp, new AnimationConfig());
            }
            LeanTween.scaleY(content.gameObject, 1, 0.25f);
            LeanTween.scaleY(btn.gameObject, 1, 0.25f);
        });
    }

    /// <summary>
    /// The out values are only meaningful when this returns true. On failure they keep their
    /// defaults of 5 and 0, which the caller ignores.
    /// </summary>
    private bool GetResult(out int maxHp, out float healRate)
    {
        bool isSuccess = false;
        maxHp = 5;
        healRate = 0;
        // Success chance is 50 at level 0, 60 at levels 1–3, and 70 from level 4. A missing
        // WishFountion entry counts as level 0.
        int successRate = 50;
        int buildlv = 0;
        if (GameManager.Instance.UserInfo.BuildingList.ContainsKey(BuildingType.WishFountion))
        {
            buildlv = GameManager.Instance.UserInfo.BuildingList[BuildingType.WishFountion];
        }
        if (buildlv >= 4)
            successRate = 70;
        else if (buildlv >= 1)
            successRate = 60;
        // The roll is 0–100 with a strict comparison, so level 0 succeeds on 0–49, which is 50 of
        // 101 outcomes.
        if (Random.Range(0, 101) < successRate)
        {
            isSuccess = true;
        }
        if (isSuccess)
        {
            // A success grants +5 max HP, or +10 from level 2. The heal share is 0, 25% from level
            // 3, and 50% from level 5.
            if (buildlv >= 2)
            {
                maxHp = 10;
            }
            if (buildlv >= 5)
            {
                healRate = 0.5f;
            }
            else if (buildlv >= 3)
            {
                healRate = 0.25f;
            }
        }
        return isSuccess;
    }

    public delegate void StatusChangeDelegate(WishingFountionEventManager sender);
    public event StatusChangeDelegate OnOver;
}
