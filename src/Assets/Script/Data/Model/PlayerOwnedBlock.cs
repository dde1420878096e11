/*
 * Records one block the player owns. Its ID and level are serialized, while the prefab reference
 * is marked NonSerialized and not saved. PlayerInfoModel creates entries at level 0 and fills the
 * prefab from BlockHelper.
 */
using System;
using UnityEngine;

namespace Assets.Script.Data.Model
{
    [Serializable]
    public class PlayerOwnedBlock
    {
        /// <summary>
        /// 方块ID
        /// </summary>
        [SerializeField]
        private string blockid;
        public string BlockID { get => blockid; set => blockid = value; }

        /// <summary>
        /// 方块等级
        /// </summary>
        [SerializeField]
        private int blocklv;
        public int BlockLv { get => blocklv; set => blocklv = value; }

        /// <summary>
        /// 方块预制体
        /// </summary>
        [NonSerialized]
        private UnityEngine.Object blockprefab;
        public UnityEngine.Object BlockPrefab { get => blockprefab; set => blockprefab = value; }
    }
}
