/*
 * Level effect that accumulates CleanseOnHealChance on the player's level status. A rolled amount
 * is kept in the template, copied into a new record on the first Run and added to that record on
 * later Runs. Each path writes the record's total to LvStatus, and ReloadEffect restores it from a
 * saved record.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;
namespace Assets.Script.PlayerLevelEffect
{
    public class CleanseOnHeal : BaseLevelEffect
    {
        public CleanseOnHeal() : base()
        {
        }
        public override void GenerateTemplate(BattleManager battleManager, GameManager gameManager)
        {
            // The +1 makes Unity's exclusive upper bound inclusive, so the 1 to 3 range from Init
            // yields 1, 2 or 3.
            this.Param.Tag1 = Random.Range(this.Tag1Range.x, this.Tag1Range.y + 1);
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.CleanseOnHealChance = record.Tag1;
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, GameManager gameManager)
        {
            // Stacking example: stored 2 plus a roll of 3 gives a chance value of 5.
            found.Tag1 += this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.CleanseOnHealChance = found.Tag1;
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, GameManager gameManager)
        {
            // The new record copies only Tag1; the template Param itself is never placed in the
            // list.
            var first = new LevelEffectParam(this.GetType().Name, this.GetDesc());
            first.Tag1 = this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.CleanseOnHealChance = first.Tag1;
            return first;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.CleanseOnHeal;
        }

        protected override void Init()
        {
            this.Tag1Range = new Vector2Int(1, 3);
            this.ShowLevelRange = new Vector2Int(3, 10);
        }
    }
}
