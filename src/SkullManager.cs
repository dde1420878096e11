/*
 * Basic skull enemy that only sets its starting stats and leaves targeting and attacks to
 * EnemyBaseBlock.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using UnityEngine;
/// <summary>
/// 骷髅
/// </summary>
public class SkullManager : EnemyBaseBlock
{
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void OnInit()
    {
        // The integer Random.Range leaves out its upper bound, giving damage 4 to 5, HP 6 to 7 and
        // shield 3 to 4.
        DamageOrigin = Random.Range(4, 6);
        HpOrigin = Random.Range(6, 8);
        ShieldOrigin = Random.Range(3, 5);
        ActionPoint = 2;
        AttackRange = 1;
        base.OnInit();
    }
    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_SkullDesc);
    }

    /// <summary>
    /// Activating this block returns an empty action model.
    /// </summary>
    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel();
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_Skull);
    }
}
