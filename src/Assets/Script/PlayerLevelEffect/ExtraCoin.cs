/*
 * Level effect that accumulates ExtraCoinChance on the player's level status. A rolled amount is
 * copied into a new record on the first Run and added to that record on later Runs. Each path then
 * writes the total to LvStatus, and ReloadEffect applies a saved total.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;
namespace Assets.Script.PlayerLevelEffect
{
    public class ExtraCoin : BaseLevelEffect
    {
        public ExtraCoin() : base()
        {
        }
        public override void GenerateTemplate(BattleManager battleManager, GameManager gameManager)
        {
            // The +1 offsets Unity's exclusive integer upper bound, so the 5 to 10 range from Init
            // gives any value from 5 to 10.
            this.Param.Tag1 = Random.Range(this.Tag1Range.x, this.Tag1Range.y + 1);
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.ExtraCoinChance = record.Tag1; ;
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, GameManager gameManager)
        {
            // Stacking example: stored 8 plus a roll of 6 gives 14.
            found.Tag1 += this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.ExtraCoinChance = found.Tag1;
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, GameManager gameManager)
        {
            // Only Tag1 is copied into the new record, so the template can be rolled again without
            // touching stored data.
            var first = new LevelEffectParam(this.GetType().Name, this.GetDesc());
            first.Tag1 = this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.ExtraCoinChance = first.Tag1;
            return first;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.ExtraCoin;
        }

        protected override void Init()
        {
            this.Tag1Range = new Vector2Int(5, 10);
            this.ShowLevelRange = new Vector2Int(1, 10);
        }
    }
}
