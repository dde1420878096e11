/*
 * Grants no healing; activation places furybuff on the player for 3 rounds. The upgrade level only
 * changes the Tag value passed with the buff, 503 at level 0 and 1006 otherwise, and which
 * description text is shown. ActiveTest reports zero recovery and no buffs, so the preview shows
 * no effect from this block.
 */
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using UnityEngine;

public class FuryPotionManager : PotionBaseBlock
{
    /// <summary>
    /// Assigned in the Inspector and used for both levels.
    /// </summary>
    [SerializeField]
    public Assets.Script.Buff.BuffBase furybuff;
    public override BlockActiveModel ActiveBlock()
    {
        if (CurrentUpgrade==0)
        {
            BuffModel buff = new BuffModel()
            {
                Buff= furybuff,
                BuffTarget=BuffModel.Target.Self,
                Round=3,
                Tag=503
            };
            return new BlockActiveModel
            {
                HpRecover=0,
                Buffs=new List<BuffModel> { buff}
            };
        }
        else
        {
            // Builds the same buff as level 0, field by field; only the Tag differs.
            BuffModel buff = new BuffModel();
            buff.Buff = furybuff;
            buff.BuffTarget = BuffModel.Target.Self;
            buff.Round = 3;
            buff.Tag = 1006;
            return new BlockActiveModel
            {
                HpRecover = 0,
                Buffs = new List<BuffModel> { buff }
            };
        }
        
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel
        {
            HpRecover = 0
        };
    }
    #region "方块显示文本"

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
        {
            return Local.GetBlockText(BlockText.H_FuryPotionDesc);

        }
        else 
        {
            return Local.GetBlockText(BlockText.H_FuryPotionDesc1);
        }
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.H_FuryPotion);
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
            UpgradeNum=1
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
