/*
 * Runs the bonfire rest event: a timed caption sequence with sounds, then heals and buffs the
 * player according to the Bonfire building level. Awake collapses the caption and the button,
 * starts the showcontent coroutine and wires the button. The coroutine swaps captions in four
 * stages and applies the rewards. When the player clicks the button that appears in the last
 * stage, OnOver is raised so the owner can close the event.
 */
using Assets.Script.Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common = Assets.Script.Common;
using Data = Assets.Script.Data;

public class BonfireEventManager : MonoBehaviour
{
    [SerializeField]
    private Text content;
    [SerializeField]
    private Button btn;
    private AudioSource Audio;
    [SerializeField]
    private AudioClip openClip;
    [SerializeField]
    private AudioClip closeClip;
    [SerializeField]
    private AudioClip writeClip;
    [SerializeField]
    private AudioClip fixClip;
    [SerializeField]
    private AudioClip sleepClip;
    void Awake()
    {
        // The AudioSource is created at runtime, so the prefab only needs the clips assigned.
        Audio = gameObject.AddComponent<AudioSource>();
        // Zero-duration scales collapse both widgets at once, so the coroutine can grow them in;
        // the button stays hidden until the final caption.
        LeanTween.scaleY(btn.gameObject, 0, 0);
        LeanTween.scaleY(content.gameObject, 0, 0);
        StartCoroutine(showcontent());
        btn.onClick.AddListener(Over);
    }

    void Over()
    {
        if (OnOver != null) OnOver(this);
    }

    /// <summary>
    /// The waits stagger the caption swaps. Each swap shrinks the text over 0.25s, then changes
    /// text and sound in the completion callback before growing it back.
    /// </summary>
    IEnumerator showcontent()
    {
        LeanTween.scaleY(content.gameObject, 1, 0.25f);
        Common.AudioHelper.PlayOneShot(Audio, writeClip);
        yield return new WaitForSeconds(1.25f);

        LeanTween.scaleY(content.gameObject, 0, 0.25f).setOnComplete(() =>
        {
            Common.AudioHelper.PlayOneShot(Audio, fixClip);
            content.text = Common.Local.GetCommonText(Common.CommonText.FixEquipment);
            LeanTween.scaleY(content.gameObject, 1, 0.25f);
        });
        yield return new WaitForSeconds(1.5f);

        LeanTween.scaleY(content.gameObject, 0, 0.25f).setOnComplete(() =>
        {
            Common.AudioHelper.PlayOneShot(Audio, sleepClip);
            content.text = Common.Local.GetCommonText(Common.CommonText.SleepAndRest);
            LeanTween.scaleY(content.gameObject, 1, 0.25f);
        });

        yield return new WaitForSeconds(2);

        LeanTween.scaleY(content.gameObject, 0, 0.25f).setOnComplete(() =>
        {

            content.text = Common.Local.GetCommonText(Common.CommonText.Readytogo);
            LeanTween.scaleY(content.gameObject, 1, 0.25f);
            LeanTween.scaleY(btn.gameObject, 1, 0.25f);
        });
        // The rewards run right after the last tween starts, not after it finishes. A missing
        // Bonfire entry counts as level 0, which grants nothing.
        int bonfireLv = 0;

        if (GameManager.Instance.UserInfo.BuildingList.ContainsKey(Common.BuildingType.Bonfire))
        {
            bonfireLv = GameManager.Instance.UserInfo.BuildingList[Common.BuildingType.Bonfire];
        }
        // The HpMax bonus comes before the heal, so a full heal uses the raised maximum: at level
        // 6 with HpMax 50, HpMax becomes 55 and 55 HP is restored.
        if (bonfireLv >= 6)
        {
            GameManager.Instance.PlayerInfo.HpMax += 5;
        }
        if (bonfireLv >= 5)
        {
            // The heal tiers are exclusive: level 5+ heals HpMax, 3–4 heals 60%, 1–2 heals 30%.
            // With HpMax 50, level 3 heals 30 and level 1 heals 15, truncated by the int cast.
            GameManager.Instance.PlayerInfo.AddCombatHp((int)GameManager.Instance.PlayerInfo.HpMax, new Data.Model.AnimationConfig());
        }
        else if (bonfireLv >= 3)
        {
            GameManager.Instance.PlayerInfo.AddCombatHp((int)(GameManager.Instance.PlayerInfo.HpMax * 0.6f), new Data.Model.AnimationConfig());
        }else if (bonfireLv >= 1)
        {
            GameManager.Instance.PlayerInfo.AddCombatHp((int)(GameManager.Instance.PlayerInfo.HpMax * 0.3f), new Data.Model.AnimationConfig());
        }
        if (bonfireLv >= 2)
        {
            GameManager.Instance.PlayerInfo.ClearDebuff();
        }
        if (bonfireLv >= 4)
        {
            // This tops the shield up to ShieldMax. The gap is left at 0 when the current shield
            // already meets or exceeds the maximum.
            int rnd = 0;
            if (GameManager.Instance.PlayerInfo.ShieldMax > GameManager.Instance.PlayerInfo.CurrentShield)
            {
                rnd = GameManager.Instance.PlayerInfo.ShieldMax - GameManager.Instance.PlayerInfo.CurrentShield;
            }
            GameManager.Instance.PlayerInfo.AddCombatShield(rnd, new Data.Model.AnimationConfig());
        }
    }


    public delegate void StatusChangeDelegate(BonfireEventManager sender);
    public event StatusChangeDelegate OnOver;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
