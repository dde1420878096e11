/*
 * Level effect that accumulates HealOnShieldRate on the player's level status. GenerateTemplate
 * rolls an amount, the first Run records it, and each later Run adds the new roll to that record.
 * The total is mirrored into LvStatus on each path, and ReloadEffect restores it from a saved
 * record.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;
namespace Assets.Script.PlayerLevelEffect
{
    public class HealOnShield : BaseLevelEffect
    {
        public HealOnShield() : base()
        {
        }
        public override void GenerateTemplate(BattleManager battleManager, GameManager gameManager)
        {
            // With the 2 to 5 range from Init and the +1 that offsets Unity's exclusive upper
            // bound, the roll is 2, 3, 4 or 5.
            this.Param.Tag1 = Random.Range(this.Tag1Range.x, this.Tag1Range.y + 1);
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.HealOnShieldRate = record.Tag1;
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, GameManager gameManager)
        {
            // Stacking example: stored 5 plus a roll of 2 sets the rate to 7.
            found.Tag1 += this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.HealOnShieldRate = found.Tag1;
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, GameManager gameManager)
        {
            // A new record is returned so the list never holds the template object that later
            // rolls overwrite.
            var first = new LevelEffectParam(this.GetType().Name, this.GetDesc());
            first.Tag1 = this.Param.Tag1;
            gameManager.PlayerInfo.LvStatus.HealOnShieldRate = first.Tag1;
            return first;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.HealOnShield;
        }

        protected override void Init()
        {
            this.Tag1Range = new Vector2Int(2, 5);
            this.ShowLevelRange = new Vector2Int(1, 3);
        }
    }
}
