/*
 * Runs the training-dummy event. The caption appears, the particle effect plays three times, then
 * the caption is hidden and replaced with a randomly rolled result. GetTraningResult decides the
 * attack and defense gains from the TrainingDummy building level. The completion callback applies
 * those gains to PlayerInfo, shows a fail or green success message, and reveals the button that
 * raises OnOver.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrainingDummyEventManager : MonoBehaviour
{
    [SerializeField]
    private Text content;
    [SerializeField]
    private Button btn;
    [SerializeField]
    private AudioClip successClip;
    [SerializeField]
    private AudioClip failClip;

    [SerializeField]
    private ParticleSystem ps;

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
        yield return new WaitForSeconds(0.25f);
        // Three bursts 0.5s apart give the training about 1.5s before the result is rolled.
        for (int i = 0; i < 3; i++)
        {
            ps.Play();
            yield return new WaitForSeconds(0.5f);
        }
        LeanTween.scaleY(content.gameObject, 0, 0.25f).setOnComplete(() =>
        {
            // The result is rolled inside the hide callback, so the stats change only as the new
            // caption is shown. rs[0] is attack and rs[1] is defense; both zero means failure.
            int[] rs = GetTraningResult();
            if (rs[0] == 0 && rs[1] == 0)
            {
                AudioHelper.PlayOneShot(Audio, failClip);
                content.text = Local.GetCommonText(CommonText.TrainingRs_Fail);
            }
            else
            {
                content.text = string.Empty;               
                AudioHelper.PlayOneShot(Audio, successClip);
                content.color = new Color(0, 135f / 255, 0, 1);
                if (rs[0] > 0)
                {
                    content.text = string.Format(Local.GetCommonText(CommonText.TrainingRs_Attack), rs[0]);
                    GameManager.Instance.PlayerInfo.Damage += rs[0];
                }
                if (rs[1] > 0)
                {
                    // When both gains apply, the two formatted parts are joined with a comma.
                    if (content.text != string.Empty) content.text += ",";
                    content.text += string.Format(Local.GetCommonText(CommonText.TrainingRs_Defense), rs[1]);
                    GameManager.Instance.PlayerInfo.ShieldMax += rs[1];
                }
            }
            LeanTween.scaleY(content.gameObject, 1, 0.25f);
            LeanTween.scaleY(btn.gameObject, 1, 0.25f);
        });
    }

    /// <summary>
    /// Level tiers: success chance is 50 at level 0, 60 at levels 1–3, and 70 from 4. Bonuses are
    /// +1 attack or +2 shield below level 2, +2/+5 at levels 2–4, and +3/+8 from 5. A missing
    /// building counts as level 0.
    /// </summary>
    public int[] GetTraningResult()
    {
        int buildlv = 0;
        if (GameManager.Instance.UserInfo.BuildingList.ContainsKey(BuildingType.TrainingDummy))
        {
            buildlv = GameManager.Instance.UserInfo.BuildingList[BuildingType.TrainingDummy];
        }
        int successRate = 50;
        int atkBonus = 1;
        int defBonus = 2;

        if (buildlv >= 4)
            successRate = 70;
        else if (buildlv >= 1)
            successRate = 60;
        if (buildlv >= 5)
        {
            atkBonus = 3;
            defBonus = 8;
        }
        else if (buildlv >= 2)
        {
            atkBonus = 2;
            defBonus = 5;
        }

        int[] rs = new int[2];
        // Random.Range with ints excludes the upper bound, so the roll is 0–100. At level 0 a
        // success needs 0–50, which is 51 of 101 outcomes.
        if (Random.Range(0, 101) <= successRate)
        {
            // From level 3 a success grants both bonuses. Below that, a second 0–100 roll gives
            // attack on 0–50 and defense otherwise, so at level 2 a success yields either +2
            // attack or +5 shield.
            if (buildlv >= 3)
            {
                rs[0] = atkBonus;
                rs[1] = defBonus;
            }
            else
            {
                int t = Random.Range(0, 101);
                if (t <= 50)
                {
                    rs[0] = atkBonus;
                }
                else
                {
                    rs[1] = defBonus;
                }
            }
        }
        return rs;
    }

    public delegate void StatusChangeDelegate(TrainingDummyEventManager sender);
    public event StatusChangeDelegate OnOver;
}
