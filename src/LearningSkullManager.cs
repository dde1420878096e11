/*
 * Skull enemy with a fixed 7 HP that never attacks, because CheckAttackRange always returns false.
 * During initialization it gives itself a fresh copy of the healbuff prefab.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using UnityEngine;
/// <summary>
/// 学习骷髅
/// </summary>
public class LearningSkullManager : EnemyBaseBlock
{
    [SerializeField]
    BuffBase healbuff;
    protected override void OnInit()
    {
        DamageOrigin = 0;
        HpOrigin = 7;
        ShieldOrigin = 0;
        ActionPoint = 0;
        AttackRange = 1;
        base.OnInit();
        // The buff is created and attached after base.OnInit. Its Init receives 7, the battle's
        // block list, this skull and 99.
        BuffBase healsub = Instantiate(healbuff).GetComponent<BuffBase>();
        healsub.Init(7, Battle_Manager.Blocks, this, 99);
        AddBuff(healsub);
    }
    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_LearningSkullDesc);
    }
    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_LearningSkull);
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        return false;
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
