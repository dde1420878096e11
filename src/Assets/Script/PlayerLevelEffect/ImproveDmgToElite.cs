/*
 * Rolls a random bonus to damage against elites and writes it into the player's level status.
 * GenerateTemplate stores the roll in Param.Tag1, so it must run before FirstRunEffect or
 * AddSameEffect, which read that roll. FirstRunEffect builds the saved record, AddSameEffect
 * stacks the roll onto an existing record, and ReloadEffect copies a saved total back into the
 * status.
 */
using System;
using Assets.Script;
using Assets.Script.Common;

namespace Assets.Script.PlayerLevelEffect
{
    public class ImproveDmgToElite : BaseLevelEffect
    {
        public ImproveDmgToElite() : base()
        {

        }
        public override void GenerateTemplate(BattleManager battleManager, Main.GameManager gameManager)
        {
            // Unity's integer Random.Range excludes its upper bound, so the +1 lets Tag1Range.y be
            // rolled; with (3, 5) the result is 3, 4 or 5.
            Param.Tag1 = UnityEngine.Random.Range(Tag1Range.x, Tag1Range.y + 1);
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, Main.GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.ImporveDmgToElite = record.Tag1;
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, Main.GameManager gameManager)
        {
            // Picking the perk again stacks it: a record at 4 plus a new roll of 3 becomes 7, and
            // the status gets the total, not the new roll.
            found.Tag1 += Param.Tag1;
            gameManager.PlayerInfo.LvStatus.ImporveDmgToElite = found.Tag1;
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, Main.GameManager gameManager)
        {
            var newrecord = new LevelEffectParam(GetType().Name, GetDesc());
            newrecord.Tag1 = Param.Tag1;
            gameManager.PlayerInfo.LvStatus.ImporveDmgToElite = newrecord.Tag1;
            return newrecord;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.ImproveDmgToElite;
        }

        protected override void Init()
        {
            Tag1Range = new UnityEngine.Vector2Int(3, 5);
            ShowLevelRange = new UnityEngine.Vector2Int(3, 10);
        }
    }
}
