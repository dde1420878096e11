/*
 * Raises the player's Rare limit once. FirstRunEffect sets the IncreaseRareLimit flag and adds one
 * to RareMax. ReloadEffect only restores the flag. The perk rolls nothing, so its record carries
 * no Tag1 value.
 */
using Assets.Script.Common;
using Assets.Script.Main;

namespace Assets.Script.PlayerLevelEffect
{
    /// <summary>
    /// 提升幻光Rare次数
    /// </summary>
    public class RareLimit : BaseLevelEffect
    {
        public RareLimit() : base()
        {

        }

        /// <summary>
        /// No roll is made, so Param is left unchanged.
        /// </summary>
        public override void GenerateTemplate(BattleManager battleManager, GameManager gameManager)
        {
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, GameManager gameManager)
        {
            // Restoring a save sets only the flag; RareMax is not incremented here.
            gameManager.PlayerInfo.LvStatus.IncreaseRareLimit = true;
        }

        /// <summary>
        /// Empty, so a repeat pick leaves both the flag and RareMax unchanged.
        /// </summary>
        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, GameManager gameManager)
        {
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, GameManager gameManager)
        {
            var newrecord = new LevelEffectParam(GetType().Name, GetDesc());
            gameManager.PlayerInfo.LvStatus.IncreaseRareLimit = true;
            // This is the only place in the class that raises RareMax.
            gameManager.PlayerInfo.RareMax++;
            return newrecord;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.RareLimit;
        }

        protected override void Init()
        {
            ShowLevelRange = new UnityEngine.Vector2Int(3, 10);
            OnlyOnce = true;
        }
    }
}
