/*
 * Holds progress counters for the current stage and area, plus two saved positions. Each value is
 * a private field marked SerializeField, so Unity serializes it even though it is private. Each
 * field is exposed through a plain get/set property with no validation or clamping. Nothing here
 * resets or increments the counters, so callers are responsible for their order and consistency,
 * such as zeroing the area counters when a new area begins.
 */
using UnityEngine;

namespace Assets.Script.Data.Model
{
    public class GameStatusModel
    {
        #region 数据

        [SerializeField]
        //本章生成到了第几步
        private int currentStageRound;
        [SerializeField]
        //本集生成到了第几步
        private int currentarearound;
        [SerializeField]
        //本章经历的集数
        private int currentStageArea;
        [SerializeField]
        //本章杀死的怪物数
        private int currentStagekill;
        [SerializeField]
        //本章杀死的精英怪数
        private int currentStageelitekill;
        [SerializeField]
        //本集杀死的怪物数
        private int currentareakill;
        [SerializeField]
        //本集生成的怪物数
        private int currentareaenemyborn;
        [SerializeField]
        //本集生成的事件数
        private int currentareaevent;
        /// <summary>
        /// Positions are stored as 2D Vector2 values.
        /// </summary>
        [SerializeField]
        private Vector2 bonfirepos;
        [SerializeField]
        private Vector2 playerpos;


        /// <summary>
        /// CurrentStageRound and CurrentAreaRound count generation steps, for the stage and for the
        /// area respectively.
        /// </summary>
        public int CurrentStageRound
        {
            get { return currentStageRound; }
            set { currentStageRound = value; }
        }
        public int CurrentAreaRound
        {
            get { return currentarearound; }
            set { currentarearound = value; }
        }

        public int CurrentStageArea
        {
            get { return currentStageArea; }
            set { currentStageArea = value; }
        }

        /// <summary>
        /// 当前章节中杀死的敌人总数
        /// </summary>
        public int CurrentStageKill
        {
            get { return currentStagekill; }
            set { currentStagekill = value; }
        }

        public int CurrentStageEliteKill
        {
            get { return currentStageelitekill; }
            set { currentStageelitekill = value; }
        }

        /// <summary>
        /// 当前幕杀死的怪物数量
        /// </summary>
        public int CurrentAreaKill
        {
            get { return currentareakill; }
            set { currentareakill = value; }
        }

        /// <summary>
        /// 当前幕中出生的怪物数量
        /// </summary>
        public int CurrentAreaEnemyBorn
        {
            get { return currentareaenemyborn; }
            set { currentareaenemyborn = value; }
        }

        public int CurrentAreaEvent
        {
            get {return currentareaevent;}
            set { currentareaevent = value; }
        }

        public Vector2 BonfirePos
        {
            get { return bonfirepos; }
            set { bonfirepos = value; }
        }

        public Vector2 PlayerPos
        {
            get { return playerpos; }
            set { playerpos = value; }
        }
        #endregion
    }
}
