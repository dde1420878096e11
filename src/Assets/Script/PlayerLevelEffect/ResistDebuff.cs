/*
 * Raises the chance to resist debuffs and stores the bonus in LvStatus.ResisDebuffChange. The
 * bonus is rolled into Param.Tag1 first, then saved in a new record or added to an existing one.
 * ReloadEffect copies the saved total back.
 */
using Assets.Script.Common;
using System;

namespace Assets.Script.PlayerLevelEffect
{
    /// <summary>
    /// 提升抵抗负面效果的概率
    /// </summary>
    public class ResistDebuff : BaseLevelEffect
    {
        public ResistDebuff() : base()
        {

        }

        public override void GenerateTemplate(BattleManager battleManager, Main.GameManager gameManager)
        {
            // The roll is 2, 3 or 4 for Tag1Range (2, 4), because the +1 offsets the exclusive
            // upper bound.
            Param.Tag1 = UnityEngine.Random.Range(Tag1Range.x, Tag1Range.y + 1);
        }

        public override void ReloadEffect(LevelEffectParam record, BattleManager battleManager, Main.GameManager gameManager)
        {
            gameManager.PlayerInfo.LvStatus.ResisDebuffChange = record.Tag1;
        }

        protected override void AddSameEffect(LevelEffectParam found, BattleManager battleManager, Main.GameManager gameManager)
        {
            // Stacking adds to the record, e.g. 3 then 4 gives 7, and the status is set to that
            // total.
            found.Tag1 += Param.Tag1;
            gameManager.PlayerInfo.LvStatus.ResisDebuffChange = found.Tag1;
        }

        protected override LevelEffectParam FirstRunEffect(BattleManager battleManager, Main.GameManager gameManager)
        {
            var newrecord = new LevelEffectParam(GetType().Name, GetDesc());
            newrecord.Tag1 = Param.Tag1;
            gameManager.PlayerInfo.LvStatus.ResisDebuffChange = newrecord.Tag1;
            return newrecord;
        }

        protected override PlayerLevelEffectText GetDesc()
        {
            return PlayerLevelEffectText.ResistDebuff;
        }

        protected override void Init()
        {
            Tag1Range = new UnityEngine.Vector2Int(2, 4);
            ShowLevelRange = new UnityEngine.Vector2Int(3, 10);
        }
    }
}
