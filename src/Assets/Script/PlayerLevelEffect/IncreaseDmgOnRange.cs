/*
 * Rolls a random ranged-damage bonus and keeps it in LvStatus.IncreaseDmgOnRange. GenerateTemplate
 * fills Param.Tag1 first. FirstRunEffect then saves that roll in a new record, or AddSameEffect
 * adds it to a record that already exists. ReloadEffect restores the saved total.
 */
using Assets.Script.Common;
using System;

namespace Assets.Script.PlayerLevelEffect
{
    public class IncreaseDmgOnRange : BaseLevelEffect
    {
        public IncreaseDmgOnRange() : base()
        {

        }
        public override void GenerateTemplate(BattleManager battleManager, Main.GameManager gameManager)
        {
            // The upper bound is exclusive for ints, hence the +1; Tag1Range (2, 4) gives 2, 3 or
            // 4.
            Param.Tag1 = UnityEngine.Random.Range(Tag1Range.x, Tag1Range.y + 1);
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, Main.GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.IncreaseDmgOnRange = record.Tag1;
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, Main.GameManager gameManager)
        {
            // The stacked total goes to the status, so after rolls of 2 and 4 it reads 6.
            found.Tag1 += Param.Tag1;
            gameManager.PlayerInfo.LvStatus.IncreaseDmgOnRange = found.Tag1;
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, Main.GameManager gameManager)
        {
            // The record is keyed by the class name, which GenerateInstance matches when a save is
            // loaded.
            var newrecord = new LevelEffectParam(GetType().Name, GetDesc());
            newrecord.Tag1 = Param.Tag1;
            gameManager.PlayerInfo.LvStatus.IncreaseDmgOnRange = newrecord.Tag1;
            return newrecord;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            // The description key differs from the class name; only the record name from
            // GetType().Name is used to rebuild the perk.
            return PlayerLevelEffectText.ImproveRangeDmg;
        }

        protected override void Init()
        {
            Tag1Range = new UnityEngine.Vector2Int(2, 4);
            ShowLevelRange = new UnityEngine.Vector2Int(1, 7);
        }
    }
}
