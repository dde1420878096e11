/*
 * Stores one buff the player carries, in a form Unity can serialize: the buff ID, plus the round
 * count and tag copied from the live BuffBase. The constructor records the round count.
 * SerializeBuffNum refreshes both numbers from the live buff. BuffSet attaches a live buff again,
 * as SetCombatBuff does by matching BuffID.
 */
using Assets.Script.Buff;
using System;
using UnityEngine;

namespace Assets.Script.Data.Model
{
    [Serializable]
    /// <summary>
    /// 玩家自带的Buff
    /// </summary>
    public class PlayerBuff
    {
        [SerializeField]
        private string buffid;
        public string BuffID { get => buffid;}


        [SerializeField]
        private int savedround;
        public int SavedRound { get => savedround;}

        [SerializeField]
        private int savedtag;
        public int SavedTag { get => savedtag;}

        /// <summary>
        /// The live buff is marked NonSerialized, so it stays null after deserialization until
        /// BuffSet supplies one.
        /// </summary>
        [NonSerialized]
        private BuffBase buff;
        public BuffBase Buff { get => buff; }

        public PlayerBuff(string _buffid,BuffBase _buff)
        {
            buffid = _buffid;
            buff = _buff;
            savedround = buff.CurrentRound;
        }

        public void BuffSet(BuffBase _buff)
        {
            buff = _buff;
        }

        public void SerializeBuffNum()
        {
            savedround = buff.CurrentRound;
            savedtag = buff.GetTag();
        }
        

    }
}
