/*
 * Lowers the damage taken while blocking, storing the bonus in LvStatus.ReduceDmgOnShield.
 * GenerateTemplate rolls Param.Tag1, FirstRunEffect saves it in a new record, and AddSameEffect
 * adds it to an existing one. ReloadEffect restores the saved total.
 */
using Assets.Script.Main;
using System;
using Assets.Script.Common;

namespace Assets.Script.PlayerLevelEffect
{
    /// <summary>
    /// 格挡时受到的伤害降低
    /// </summary>
    public class ReduceDmgOnShield : BaseLevelEffect
    {
        public ReduceDmgOnShield() : base()
        {

        }

        public override void GenerateTemplate(BattleManager battleManager, GameManager gameManager)
        {
            // Tag1Range is (1, 1), so each roll is 1 and the total counts how many times the perk
            // was taken.
            Param.Tag1 = UnityEngine.Random.Range(Tag1Range.x, Tag1Range.y + 1);
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.ReduceDmgOnShield = record.Tag1;
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, GameManager gameManager)
        {
            // A third pick turns a stored 2 into 3, and the status gets the total.
            found.Tag1 += Param.Tag1;
            gameManager.PlayerInfo.LvStatus.ReduceDmgOnShield = found.Tag1;
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, GameManager gameManager)
        {
            var newrecord = new LevelEffectParam(GetType().Name, GetDesc());
            newrecord.Tag1 = Param.Tag1;
            gameManager.PlayerInfo.LvStatus.ReduceDmgOnShield = newrecord.Tag1;
            return newrecord;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.ReduceDmgOnShield;
        }

        protected override void Init()
        {
            Tag1Range = new UnityEngine.Vector2Int(1, 1);
            ShowLevelRange = new UnityEngine.Vector2Int(1, 3);
        }
    }
}
