/*
 * One-time level effect that raises the epic limit. It has no rolled value. The first Run sets the
 * IncreaseEpicLimit flag and adds one to the player's EpicMax, and Init marks the effect OnlyOnce.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;
namespace Assets.Script.PlayerLevelEffect
{
    public class EpicLimit : BaseLevelEffect
    {
        public EpicLimit() : base()
        {
        }
        /// <summary>
        /// No roll happens, so the record's tag values all stay at zero.
        /// </summary>
        public override void GenerateTemplate(BattleManager battleManager, GameManager gameManager)
        {
           
        }

        /// <summary>
        /// Restoring a record sets only the flag; EpicMax is not changed here.
        /// </summary>
        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.IncreaseEpicLimit = true;
        }

        /// <summary>
        /// A repeated Run finds the existing record and changes nothing, so Run raises EpicMax by
        /// one at most for a given list.
        /// </summary>
        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, GameManager gameManager)
        {
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, GameManager gameManager)
        {
            var first = new LevelEffectParam(this.GetType().Name, this.GetDesc());
            gameManager.PlayerInfo.LvStatus.IncreaseEpicLimit = true;
            gameManager.PlayerInfo.EpicMax++;
            return first;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.EpicLimit;
        }

        protected override void Init()
        {
            this.ShowLevelRange = new Vector2Int(5, 10);
            this.OnlyOnce = true;
        }
    }
}
