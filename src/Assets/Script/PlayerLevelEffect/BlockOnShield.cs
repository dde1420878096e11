/*
 * Level effect that keeps a running BlockOnShield value on the player's level status.
 * GenerateTemplate rolls an amount into the template, the first Run copies it into a new record,
 * and later Runs add it to that record. Each path writes the record's total to LvStatus.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;
namespace Assets.Script.PlayerLevelEffect
{
    public class BlockOnShield : BaseLevelEffect
    {
        public BlockOnShield() : base()
        {
        }
        public override void GenerateTemplate(BattleManager battleManager, GameManager gameManager)
        {
            // Unity's integer Random.Range excludes its upper bound, hence the +1. With the 3 to 5
            // range set in Init, the roll is 3, 4 or 5.
            this.Param.Tag1 = Random.Range(this.Tag1Range.x, this.Tag1Range.y + 1);
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.BlockOnShield = record.Tag1;
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, GameManager gameManager)
        {
            // Stacks: a stored 4 plus a new roll of 3 leaves 7 in the record and in LvStatus.
            found.Tag1 += this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.BlockOnShield = found.Tag1;
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, GameManager gameManager)
        {
            // A fresh record is returned rather than Param, so later rolls into the template do
            // not change what is stored in the list.
            var first = new LevelEffectParam(this.GetType().Name, this.GetDesc());
            first.Tag1 = this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.BlockOnShield = first.Tag1;
            return first;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.BlockOnShield;
        }

        protected override void Init()
        {
            this.Tag1Range = new Vector2Int(3, 5);
            this.ShowLevelRange = new Vector2Int(1, 3);
        }
    }
}
