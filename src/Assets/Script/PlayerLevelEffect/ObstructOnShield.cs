/*
 * Grants a random block bonus for the blocked body part and keeps it in LvStatus.ObstructOnShield.
 * GenerateTemplate must roll Param.Tag1 before FirstRunEffect or AddSameEffect apply it. Repeat
 * picks add the roll to the saved record. ReloadEffect puts the saved total back into the status.
 */
using System;
using Assets.Script;
using Assets.Script.Common;

namespace Assets.Script.PlayerLevelEffect
{
    /// <summary>
    ///格挡时格挡部位减伤
    /// </summary>
    public class ObstructOnShield : BaseLevelEffect
    {
        public ObstructOnShield() : base()
        {

        }

        public override void GenerateTemplate(BattleManager battleManager, Main.GameManager gameManager)
        {
            // Tag1Range (1, 3) with the exclusive int upper bound plus 1 gives 1, 2 or 3.
            Param.Tag1 = UnityEngine.Random.Range(Tag1Range.x, Tag1Range.y + 1);
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, Main.GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.ObstructOnShield = record.Tag1;
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, Main.GameManager gameManager)
        {
            // The status is overwritten with the accumulated total, e.g. 2 + 3 = 5.
            found.Tag1 += Param.Tag1;
            gameManager.PlayerInfo.LvStatus.ObstructOnShield = found.Tag1;
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, Main.GameManager gameManager)
        {
            var newrecord = new LevelEffectParam(GetType().Name, GetDesc());
            newrecord.Tag1 = Param.Tag1;
            // The new record holds the roll so that stacking and reloading can rebuild the status
            // from it.
            gameManager.PlayerInfo.LvStatus.ObstructOnShield = newrecord.Tag1;
            return newrecord;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.ObstructOnShield;
        }

        protected override void Init()
        {
            Tag1Range = new UnityEngine.Vector2Int(1, 3);
            ShowLevelRange = new UnityEngine.Vector2Int(3, 10);
        }
    }
}
