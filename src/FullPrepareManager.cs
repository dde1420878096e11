/*
 * Defines a defense block that, when activated, places one buff from the serialized buff reference
 * on the player. The buff lasts 3 rounds, or 5 rounds at upgrade 1. The description formats in the
 * same round count, so the text matches the buff.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;

public class FullPrepareManager : DefenseBaseBlock
{
    [SerializeField]
    private BuffBase buff;

    int round0 = 3;
    int round1 = 5;

    public override BlockActiveModel ActiveBlock()
    {
        int round = round0;
        if (CurrentUpgrade == 1)
        {
            round = round1;
        }

        // The player's maximum shield is read at activation time and passed to the buff through
        // Tag.
        var shieldmax= GameManager.Instance.PlayerInfo.ShieldMax;

        var model = new BuffModel()
        {
            Buff = buff,
            BuffTarget = BuffModel.Target.Self,
            Round = round,
            Tag=shieldmax
        };
        return new BlockActiveModel()
        {
            Buffs = new List<BuffModel>()
            {
                model
            }
        };
    }

    /// <summary>
    /// Reports an empty model, so the buff is not part of the test result.
    /// </summary>
    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel()
        {
        };
    }

    public override string GetDesc()
    {
        // Uses the same round selection as ActiveBlock. For example, upgrade 1 puts 5 into the
        // description text.
        int round = round0;
        if (CurrentUpgrade == 1)
        {
            round = round1;
        }
        return string.Format(Local.GetBlockText(BlockText.D_FullPrepareShieldDesc), round);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_FullPrepareShield);
    }

    protected override int GetBasicDescValue()
    {
        return 0;
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel()
        {
            UpgradeNum = 1
        });
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
