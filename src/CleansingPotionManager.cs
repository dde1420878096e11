/*
 * Heals one point on activation and, depending on the upgrade level, either removes player debuffs
 * or grants a self buff. At upgrade 2 the buff goes into the returned model. At other levels the
 * dispel is not in the model: ActivedAnimation starts the cast coroutine, which waits out the
 * activation animation, clears up to 1 or 3 debuffs and spawns the cleansing effect.
 * ActiveWaitBeforeNextStep returns 0.5 seconds instead of the base wait when the player has a
 * debuff and the level is not 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;

public class CleansingPotionManager : PotionBaseBlock
{
    private int heal = 1;           //回复值
    private int cleannum0 = 1;      //1级驱散数
    private int cleannum1 = 3;      //2级驱散数
    private int cleannum2 = 1;      //3级驱散数
    private int round = 3;          //持续回合

    //in Inspector
    [SerializeField]
    BuffBase cleansingbuff;
    [SerializeField]
    private GameObject cleasingShow;
    #region "动作"

    public override BlockActiveModel ActiveBlock()
    {
        // At upgrade 2 the result carries cleansingbuff on the player for 3 rounds alongside the
        // heal; other levels return only the heal.
        if (CurrentUpgrade == 2)         //加持
        {
            BuffModel buffModel = new BuffModel()
            {
                Buff = cleansingbuff,
                BuffTarget = BuffModel.Target.Self,
                Round = 3
            };
            return new BlockActiveModel
            {
                HpRecover = heal,
                Buffs = new List<BuffModel>() { buffModel }
            };
        }
        return new BlockActiveModel
        {
            HpRecover = heal
        };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel
        {
            HpRecover = heal
        };
    }
    public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
    {
        // Both branches play the base animation; only levels other than 2 start the dispel
        // coroutine.
        if (CurrentUpgrade==2)
            base.ActivedAnimation(UICanvas, BlockContainer);
        else
        {
            base.ActivedAnimation(UICanvas, BlockContainer);
            StartCoroutine(cast());
        }
    }
    /// <summary>
    /// 驱散操作
    /// </summary>
    /// <returns></returns>
    IEnumerator cast()
    {
        // Waits for the activation animation length before touching the buff list.
        yield return new WaitForSeconds(AciveAnimationTime());
        int cleannum = cleannum0;
        if (CurrentUpgrade == 1)
            cleannum = cleannum1;
        // Level 0 dispels one debuff and level 1 three, taken in list order. FindAll builds a new
        // list, so removing from PlayerInfo.Buffs inside the loop below does not disturb the
        // enumeration.
        var debuffs = GameManager.Instance.PlayerInfo.Buffs.FindAll(t => t.Buff.Bufftype == BuffBase.BuffType.Debuff).Take(cleannum);
        // With no debuffs the coroutine ends before the effect is spawned.
        if (debuffs == null || debuffs.Count() == 0)
            yield break;
        var show = Instantiate(cleasingShow);
        show.transform.position = this.transform.position;
        foreach (var buff in debuffs)
        {
            // Each debuff is cleared through BuffClear before it leaves the player's list.
            buff.Buff.BuffClear();
            GameManager.Instance.PlayerInfo.Buffs.Remove(buff);
        }
    }

    public override float ActiveWaitBeforeNextStep()
    {
        if (CurrentUpgrade == 2)
            return base.ActiveWaitBeforeNextStep();
        // Levels other than 2 wait 0.5 seconds only when at least one debuff is present; otherwise
        // the base wait applies.
        if (GameManager.Instance.PlayerInfo.Buffs.Count > 0)
        {
            if (GameManager.Instance.PlayerInfo.Buffs.FindAll(t => t.Buff.Bufftype == BuffBase.BuffType.Debuff).Count > 0)
            {
                return 0.5f;
            }
            return base.ActiveWaitBeforeNextStep();
        }
        return base.ActiveWaitBeforeNextStep();
    }
    #endregion

    #region "方块显示文本"

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
            return string.Format(Local.GetBlockText(BlockText.H_CleansingPotionDesc), cleannum0);
        if (CurrentUpgrade == 1)
            return string.Format(Local.GetBlockText(BlockText.H_CleansingPotionDesc), cleannum1);
        // Any level other than 0 and 1 uses the second description text, filled with round (3)
        // instead of a dispel count.
        return string.Format(Local.GetBlockText(BlockText.H_CleansingPotionDesc2), round);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.H_CleansingPotion);
    }
    #endregion

    protected override int GetBasicDescValue()
    {
        return 0;
    }
    protected override void SetUpgrade()
    {
        this.UpgradeList.Add(new UpgradeModel
        {
            UpgradeNum = 1
        });
        this.UpgradeList.Add(new UpgradeModel
        {
            UpgradeNum = 2
        });
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
