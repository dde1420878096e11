/*
 * Level effect that accumulates the ImporveDmgToBoss value on the player's level status. A rolled
 * amount goes into a new record on the first Run and is added to that record on later Runs. Each
 * path writes the record's total to LvStatus, and ReloadEffect restores it from a saved record.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;
namespace Assets.Script.PlayerLevelEffect
{
    public class ImproveDmgToBoss : BaseLevelEffect
    {
        public ImproveDmgToBoss() : base()
        {
        }
        public override void GenerateTemplate(BattleManager battleManager, GameManager gameManager)
        {
            // The +1 makes Unity's integer upper bound inclusive: the 3 to 5 range from Init
            // yields 3, 4 or 5.
            this.Param.Tag1 = Random.Range(this.Tag1Range.x, this.Tag1Range.y + 1);
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.ImporveDmgToBoss = record.Tag1;
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, GameManager gameManager)
        {
            // Stacking example: stored 3 plus a roll of 5 leaves 8 in both the record and
            // LvStatus.
            found.Tag1 += this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.ImporveDmgToBoss = found.Tag1;
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, GameManager gameManager)
        {
            // The record is separate from Param, so rolling the template again does not alter the
            // stored total.
            var first = new LevelEffectParam(this.GetType().Name, this.GetDesc());
            first.Tag1 = this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.ImporveDmgToBoss = first.Tag1;
            return first;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.ImproveDmgToBoss;
        }

        protected override void Init()
        {
            this.Tag1Range = new Vector2Int(3, 5);
            this.ShowLevelRange = new Vector2Int(3, 10);
        }
    }
}
