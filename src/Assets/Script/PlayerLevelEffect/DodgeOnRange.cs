/*
 * Level effect that accumulates a DodgeOnRange value on the player's level status.
 * GenerateTemplate rolls an amount, the first Run stores it in a new record, and later Runs add
 * each new roll to that record. Each path writes the record's total to LvStatus, and ReloadEffect
 * restores it from a saved record.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;
namespace Assets.Script.PlayerLevelEffect
{
    public class DodgeOnRange : BaseLevelEffect
    {
        public DodgeOnRange() : base()
        {
        }
        public override void GenerateTemplate(BattleManager battleManager, GameManager gameManager)
        {
            // With the 1 to 2 range from Init and the +1 that offsets Unity's exclusive upper
            // bound, the roll is 1 or 2.
            this.Param.Tag1 = Random.Range(this.Tag1Range.x, this.Tag1Range.y + 1);
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.DodgeOnRange = record.Tag1;
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, GameManager gameManager)
        {
            // Two earlier picks of 1 and 2, followed by a roll of 2, leave a total of 5.
            found.Tag1 += this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.DodgeOnRange = found.Tag1;
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, GameManager gameManager)
        {
            // A separate record is built so the template Param stays free for the next roll.
            var first = new LevelEffectParam(this.GetType().Name, this.GetDesc());
            first.Tag1 = this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.DodgeOnRange = first.Tag1;
            return first;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.DodgeOnRange;
        }

        protected override void Init()
        {
            this.Tag1Range = new Vector2Int(1, 2);
            this.ShowLevelRange = new Vector2Int(1, 7);
        }
    }
}
