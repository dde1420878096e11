/*
 * Attack block dealing a fixed 8 damage; its upgrade only changes the effect parameter (0 or 1)
 * sent with its effect. After the base initialisation, OnInit sets that only enemies may be linked
 * next, with LinkFinishMove on and LinkFinishMax of 1.
 */
using Assets.Script.Block;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Common;

public class ImpactStrikeManager : AttackBaseBlock
{
    [SerializeField]
    private BaseEffect effect;

    private int damage =8;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    protected override void OnInit()
    {
        base.OnInit();
        LinkNextType = BlockType.EnemyOnly;
        LinkFinishMove = true;
        LinkFinishMax = 1;
    }
    public override BlockActiveModel ActiveBlock()
    {
        // ActiveBlock goes through getDamage, which adds the effect, quality and parameter;
        // ActiveTest skips them and returns the damage alone.
        return getDamage();
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel
        {
            Damage = damage
        };

    }
    private BlockActiveModel getDamage()
    {
        int effectParam = 0;
        if (CurrentUpgrade == 1)
        {
            // Any level other than 1 leaves the parameter at 0.
            effectParam = 1;
        }
        return new BlockActiveModel { Damage = damage, Effect = effect, EffectQuality = Quality,EffectParam= effectParam };
    }
    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
        {
            return Local.GetBlockText(BlockText.W_ImpactStrikeDesc);
        }
        return Local.GetBlockText(BlockText.W_ImpactStrikeDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_ImpactStrike);
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
    }
    protected override int GetBasicDescValue()
    {
        return damage;
    }
}
