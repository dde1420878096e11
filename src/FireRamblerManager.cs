/*
 * Defines a defense block that grants one shield and, when activated, also queues one sub-effect
 * taken from the serialized subeffect reference, to run with no delay. The sub-effect parameter
 * and the description text both switch on CurrentUpgrade, and SetUpgrade registers a single
 * upgrade level, 1.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect;
using Assets.Script.Effect.SubEffect;
using System.Collections.Generic;
using UnityEngine;

public class FireRamblerManager : DefenseBaseBlock
{
    [SerializeField]
    private BaseSubEffect subeffect;
    int shield = 1;

    public override BlockActiveModel ActiveBlock()
    {
        // Upgrade 0 keeps the first parameter. Level 1 swaps in the second. The chosen value
        // reaches the sub-effect through SubEffectModel.Param, together with this block's quality.
        int param = 11131;//subeffect param

        if (CurrentUpgrade == 1)
        {
            param = 12131;//extra value
        }

        var subModel = new SubEffectModel()
        {
            Param = param,
            RunDelay = 0,
            SourceQuality = this.Quality,
            SubEffect = subeffect
        };

        return new BlockActiveModel()
        {
            Shield = shield,
            SubEffects = new List<SubEffectModel>()
            {
                subModel
            }
        };

    }

    /// <summary>
    /// Reports only the shield and leaves out the sub-effect that ActiveBlock adds.
    /// </summary>
    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel()
        {
            Shield = shield
        };
    }

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
            return Local.GetBlockText(BlockText.D_FireRamblerDesc);
        else
            return Local.GetBlockText(BlockText.D_FireRamblerDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_FireRambler);
    }

    /// <summary>
    /// The description value is the same constant shield that ActiveBlock grants.
    /// </summary>
    protected override int GetBasicDescValue()
    {
        return shield;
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
