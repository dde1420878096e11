/*
 * Defines editor-created asset types: one lists effects paired with their EffectType, and one
 * holds block prefabs grouped into attack, defense, coin and potion lists.
 */
using Assets.Script.Effect.MainEffect;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Script.Data.StorageScriptObject
{
    /// <summary>
    /// 效果配置文件
    /// </summary>
    [CreateAssetMenu(menuName = "Effect/Create Effect Storage ")]
    public class EffectsStorage : ScriptableObject
    {
        /// <summary>
        /// Each entry ties one effect to one EffectType; nothing here stops two entries from
        /// sharing a type.
        /// </summary>
        public EffectStorage[] EffectList;
    }

    /// <summary>
    /// 方块配置文件
    /// </summary>
    [CreateAssetMenu(menuName = "Block/Create Block Storage ")]
    public class BlocksStorage : ScriptableObject
    {
        [SerializeField]
        public List<BaseBlock> Attacks;
        [SerializeField]
        public List<BaseBlock> Defenses;
        [SerializeField]
        public List<BaseBlock> Coins;
        [SerializeField]
        public List<BaseBlock> Potions;
    }

    [System.Serializable]
    public class EffectStorage
    {
        public BaseEffect Effect;
        public EffectType Type;
    }
}
