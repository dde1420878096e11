using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using UnityEngine;
/// <summary>
/// 测试boss
/// </summary>
public class TestBossManager : EnemyBaseBlock
{
    protected override void OnInit()
    {
        // A fixed 1 damage and 10 health, so this enemy's fights are always the same.
        DamageOrigin = 1;    // 伤害
        HpOrigin = 10;
        ShieldOrigin = 0;
        ActionPoint = 1;
        AttackRange = 1;
        base.OnInit();
    }


    /// <summary>
    /// 获取怪物描述
    /// </summary>
    /// <returns></returns>
    public override string GetDesc()
    {
        // Name and description are empty strings, so no localized text is shown.
        return string.Empty;
    }

    /// <summary>
    /// 获取怪物名称
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return string.Empty;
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
