/*
 * Gives the player a second life by setting LvStatus.Reborn to 1 when the perk is first taken. The
 * perk has no roll and nothing to stack.
 */
using Assets.Script.Common;

namespace Assets.Script.PlayerLevelEffect
{
    /// <summary>
    /// 第二条生命效果
    /// </summary>
    public class Reborn : BaseLevelEffect
    {
        public Reborn() : base()
        {

        }

        public override void GenerateTemplate(BattleManager battleManager, Main.GameManager gameManager)
        {
        }

        /// <summary>
        /// Empty: loading a saved record does not set LvStatus.Reborn here, unlike FirstRunEffect.
        /// </summary>
        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, Main.GameManager gameManager)
        {
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, Main.GameManager gameManager)
        {
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, Main.GameManager gameManager)
        {
            var newrecord = new LevelEffectParam(GetType().Name, GetDesc());
            // The value is assigned, not incremented, so it is 1 however often this runs.
            gameManager.PlayerInfo.LvStatus.Reborn =1;
            return newrecord;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.Reborn;
        }

        protected override void Init()
        {
            ShowLevelRange = new UnityEngine.Vector2Int(6, 10);
            OnlyOnce = true;
        }
    }
}
