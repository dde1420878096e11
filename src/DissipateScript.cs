/*
 * Used in Active run mode: removes up to Param beneficial buffs from a player or enemy target and
 * shows the main visual. Player buffs come from GameManager's PlayerInfo; enemy buffs come from
 * the EnemyBaseBlock's own BuffList. Init must run first, since it hides main and moves the effect
 * onto Target.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Data.Model;
using Assets.Script.Effect.SubEffect;
using Assets.Script.Main;
using System.Linq;
using UnityEngine;

public class DissipateScript : BaseSubEffect
{
    public GameObject main;

    public override void Init(BaseBlock origin, BaseBlock target, System.Collections.Generic.List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        // Main stays hidden unless Run finds a player or enemy target, so other block types never
        // show it.
        main.SetActive(false);
        transform.position = Target.transform.position;
    }

    public override void Run(RunMode runMode)
    {
        if (runMode == RunMode.Active)
        {
            if (Target.MainType == Assets.Script.Common.BlockType.Player)
            {
                // Take(Param) caps the count: with Param 2 and three entries of type Buff, the
                // first two in list order are cleared, and debuffs are skipped.
                var take = GameManager.Instance.PlayerInfo.Buffs.Where(t => t.Buff.Bufftype == BuffBase.BuffType.Buff).Take(Param);
                main.SetActive(true);
                foreach (var item in take)
                {
                    item.Buff.BuffClear();
                }
            }
            else if (Target.MainType == Assets.Script.Common.BlockType.Enemy)
            {
                EnemyBaseBlock enemy = Target as EnemyBaseBlock;
                var take = enemy.BuffList.Where(t => t.Bufftype == BuffBase.BuffType.Buff).Take(Param);
                main.SetActive(true);
                foreach (var item in take)
                {
                    item.BuffClear();
                }
            }
        }
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
