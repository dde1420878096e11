/**
 * 区块方块激活模型
 * 
 */
using System;
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Effect.SubEffect;
using UnityEngine;

namespace Assets.Script.Data.Model
{
    /// <summary>
    /// Accumulates the outcome of activating blocks. Numeric fields add and subtract, the buff,
    /// prefix and sub-effect lists collect entries, and one main and one range effect are kept,
    /// chosen by quality and then by priority. Instances are reset with Init or Clear and combined
    /// with the + and - operators.
    /// </summary>
    public class BlockActiveModel
    {
        /// <summary>
        /// Each backing list is created on first read by its property, so a null assigned through a
        /// setter becomes a fresh empty list on the next read.
        /// </summary>
        private List<BuffModel> buffs;
        private List<Prefix> prefixs;
        private List<SubEffectModel> subEffects;
        private List<BuffModel> directbuffs;
        public BlockActiveModel()
        {}

        /// <summary>
        /// Read through Effect, so Effect must be set. After Init or Clear it is null, and reading
        /// Origin or Target then throws NullReferenceException.
        /// </summary>
        public BaseBlock Origin
        {
            get { return Effect.Origin; }
        }

        /// <summary>
        /// 区块效果目标
        /// </summary>
        public BaseBlock Target
        {
            get { return Effect.Target; }
        }

        /// <summary>
        /// 区块回复血量
        /// </summary>
        public int HpRecover { get; set; }

        /// <summary>
        /// 区块伤害
        /// </summary>
        public int Damage { get; set; }

        /// <summary>
        /// 区块护盾
        /// </summary>
        public int Shield { get; set; }

        /// <summary>
        /// 区块金币
        /// </summary>
        public int Coin { get; set; }

        /// <summary>
        /// ShieldDamage and HealthDamage are summed by + and subtracted by -, and Init and Clear
        /// reset them to 0.
        /// </summary>
        public int ShieldDamage { get; set; }

        public int HealthDamage { get; set; }

        /// <summary>
        /// 护盾伤害倍率
        /// </summary>
        public float ShieldDamageRate { get; set; }

        /// <summary>
        /// Rates are summed rather than multiplied when models are added: 0.5 + 0.25 gives 0.75.
        /// </summary>
        public float HealthDamageRate { get; set; }

        /// <summary>
        /// 区块效果
        /// </summary>
        public BaseEffect Effect { get; set; }

        /// <summary>
        /// 区块效果的参数
        /// </summary>
        public int EffectParam { get; set; }

        /// <summary>
        /// 区块效果的品质
        /// </summary>
        public BlockQuality EffectQuality { get; set; }

        /// <summary>
        /// 区块范围效果
        /// </summary>
        public BaseEffect RangeEffect { get; set; }

        /// <summary>
        /// 区块范围效果的参数
        /// </summary>
        public int RangeEffectParam { get; set; }

        /// <summary>
        /// 区块范围效果的品质
        /// </summary>
        public BlockQuality RangeEffectQuality { get; set; }

        /// <summary>
        /// 区块附带BUFF
        /// </summary>
        public List<BuffModel> Buffs
        {
            get { return buffs ?? (buffs = new List<BuffModel>()); }
            set { buffs = value; }
        }


        /// <summary>
        /// 区块附带Cast加强Prefix
        /// </summary>
        public List<Prefix> Prefixs
        {
            get { return prefixs ?? (prefixs = new List<Prefix>()); }
            set { prefixs = value; }
        }

        /// <summary>
        /// 区块修饰效果
        /// </summary>
        public List<SubEffectModel> SubEffects
        {
            get { return subEffects ?? (subEffects = new List<SubEffectModel>()); }
            set { subEffects = value; }
        }

        /// <summary>
        /// Kept apart from Buffs, but appended by + and removed by - in exactly the same way.
        /// </summary>
        public List<BuffModel> DirectBuffs
        {
            get { return directbuffs ?? (directbuffs = new List<BuffModel>()); }
            set { directbuffs = value; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(int playerbasedamage)
        {
            // Init matches Clear except that Damage starts at the player's base damage instead of
            // 0.
            Damage = playerbasedamage;
            ShieldDamage = 0;
            ShieldDamageRate = 0;
            HealthDamage = 0;
            HealthDamageRate = 0;
            Coin = 0;
            Shield = 0;
            HpRecover = 0;
            // Lists are cleared in place. Any copy or sum that shares these list objects is
            // emptied too.
            Buffs.Clear();
            Prefixs.Clear();
            SubEffects.Clear();
            DirectBuffs.Clear();
            Effect = null;
            EffectParam = 0;
            EffectQuality = BlockQuality.Normal;
            RangeEffect = null;
            RangeEffectParam = 0;
            RangeEffectQuality = BlockQuality.Normal;
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Clear()
        {
            Damage = 0;
            ShieldDamage = 0;
            ShieldDamageRate = 0;
            HealthDamage = 0;
            HealthDamageRate = 0;
            Shield = 0;
            HpRecover = 0;
            Coin = 0;
            Buffs.Clear();
            Prefixs.Clear();
            SubEffects.Clear();
            DirectBuffs.Clear();
            Effect = null;
            EffectParam = 0;
            EffectQuality = BlockQuality.Normal;
            RangeEffect = null;
            RangeEffectParam = 0;
            RangeEffectQuality = BlockQuality.Normal;
        }

        
        /// <summary>
        /// 复制
        /// </summary>
        public BlockActiveModel Copy()
        {
            // Shallow copy: numbers are copied, but the lists and effect objects are the same
            // instances, so adding a buff to the copy also adds it to this model.
            return new BlockActiveModel
            {
                Coin = Coin,
                Damage = Damage,
                ShieldDamage = ShieldDamage,
                ShieldDamageRate = ShieldDamageRate,
                HealthDamage = HealthDamage,
                HealthDamageRate = HealthDamageRate,
                HpRecover = HpRecover,
                Shield = Shield,
                Buffs = Buffs,
                DirectBuffs = DirectBuffs,
                Effect = Effect,
                EffectParam = EffectParam,
                EffectQuality = EffectQuality,
                RangeEffect = RangeEffect,
                RangeEffectParam = RangeEffectParam,
                RangeEffectQuality = RangeEffectQuality,
                Prefixs = Prefixs,
                SubEffects = SubEffects
            };
        }

        /// <summary>
        /// 重载加号
        /// </summary>
        /// <param name="a1">已经存在的BlockActiveModel</param>
        /// <param name="a2">要加上的BlockActiveModel</param>
        public static BlockActiveModel operator +(BlockActiveModel a1, BlockActiveModel a2)
        {
            // a1's lists are changed in place, and the returned model holds those same lists, so
            // a1 is altered by the addition. Buffs, direct buffs and prefixes are appended without
            // any duplicate check.
            foreach (BuffModel item in a2.Buffs)
            {
                a1.Buffs.Add(item);
            }

            foreach (BuffModel item in a2.DirectBuffs)
            {
                a1.DirectBuffs.Add(item);
            }

            foreach (Prefix item in a2.Prefixs)
            {
                a1.Prefixs.Add(item);
            }
            foreach (SubEffectModel item in a2.SubEffects)
            {
                // Sub-effects are merged by SubEffect.ID. Suppose a1 holds ID 3 with Param 2 and
                // a2 brings ID 3 at a higher SourceQuality with Param 5. The loop finds a1's
                // entry, and that entry's Param becomes 5 and its quality becomes a2's, while a2's
                // object is not added.
                SubEffectModel sameSubEffect = a1.SubEffects.Find(t => t.SubEffect.ID == item.SubEffect.ID);
                if (sameSubEffect == null)
                {
                    a1.SubEffects.Add(item);
                }
                else
                {
                    // Strictly greater only: at equal quality, a1's Param is kept.
                    if (item.SourceQuality > sameSubEffect.SourceQuality)
                    {
                        sameSubEffect.Param = item.Param;
                        sameSubEffect.SourceQuality = item.SourceQuality;
                    }
                }
            }

            //region 计算区块主效果
            BaseEffect effect = null;
            // Main effect selection: a1's effect is the starting candidate. a2's effect replaces
            // it if a1 has none, if a2's quality is higher, or if the qualities are equal and a2's
            // Priority is greater. At equal quality and equal priority, a1 wins. If both are null,
            // the result has a null effect, Param 0 and Normal quality.
            int effectparam = 0;
            BlockQuality effectquality = BlockQuality.Normal;
            //case1:区块1的效果不为空的时候取区块1的值
            if (a1.Effect != null)
            {
                effect = a1.Effect;
                effectparam = a1.EffectParam;
                effectquality = a1.EffectQuality;
            }
            //case2:区块2的效果不为空的时候进行以下操作
            if (a2.Effect != null)
            {
                //case2.1:区块1为空
                if (effect == null)
                {
                    effect = a2.Effect;
                    effectparam = a2.EffectParam;
                    effectquality = a2.EffectQuality;
                }
                //case2.2:区块2品质高
                else if (a2.EffectQuality > a1.EffectQuality)
                {
                    effect = a2.Effect;
                    effectparam = a2.EffectParam;
                    effectquality = a2.EffectQuality; ;
                }
                //case2.3:区块2品质相同且优先级高
                else if (a2.EffectQuality == a1.EffectQuality && a2.Effect.Priority > effect.Priority)
                {
                    effect = a2.Effect;
                    effectparam = a2.EffectParam;
                    effectquality = a2.EffectQuality;
                }
            }
            //endregion
            //region 计算区块范围效果
            BaseEffect rangeeffect = null;
            // The range effect is chosen by the same rules as the main effect, independently of
            // it, so the two may come from different operands.
            int rangeeffectparam = 0;
            BlockQuality rangeeffectquality = BlockQuality.Normal;
            //case1:区块1的效果不为空的时候取区块1的值
            if (a1.RangeEffect != null)
            {
                rangeeffect = a1.RangeEffect;
                rangeeffectparam = a1.RangeEffectParam;
                rangeeffectquality = a1.RangeEffectQuality;
            }
            //case2:区块2的效果不为空的时候进行以下操作
            if (a2.RangeEffect != null)
            {
                //case2.1:区块1为空
                if (rangeeffect == null)
                {
                    rangeeffect = a2.RangeEffect;
                    rangeeffectparam = a2.RangeEffectParam;
                    rangeeffectquality = a2.RangeEffectQuality;
                }
                //case2.2:区块2品质高
                else if (a2.RangeEffectQuality > a1.RangeEffectQuality)
                {
                    rangeeffect = a2.RangeEffect;
                    rangeeffectparam = a2.RangeEffectParam;
                    rangeeffectquality = a2.RangeEffectQuality;;
                }
                //case2.3:区块2品质相同且优先级高
                else if (a2.RangeEffectQuality == a1.RangeEffectQuality && a2.RangeEffect.Priority > rangeeffect.Priority)
                {
                    rangeeffect = a2.RangeEffect;
                    rangeeffectparam = a2.RangeEffectParam;
                    rangeeffectquality = a2.RangeEffectQuality;
                }
            }
            //endregion

            return new BlockActiveModel
            {
                Coin = a1.Coin + a2.Coin,
                Damage = a1.Damage + a2.Damage,
                ShieldDamage = a1.ShieldDamage + a2.ShieldDamage,
                ShieldDamageRate = a1.ShieldDamageRate + a2.ShieldDamageRate,
                HealthDamage = a1.HealthDamage + a2.HealthDamage,
                HealthDamageRate = a1.HealthDamageRate + a2.HealthDamageRate,
                HpRecover = a1.HpRecover + a2.HpRecover,
                Shield = a1.Shield + a2.Shield,
                Buffs = a1.Buffs,
                DirectBuffs = a1.DirectBuffs,
                Effect = effect,
                EffectParam = effectparam,
                EffectQuality = effectquality,
                Prefixs = a1.Prefixs,
                SubEffects = a1.SubEffects,
                RangeEffect = rangeeffect,
                RangeEffectParam = rangeeffectparam,
                RangeEffectQuality = rangeeffectquality
            };
        }

        /// <summary>
        /// 重载减号
        /// </summary>
        /// <param name="a1">已经存在的BlockActiveModel</param>
        /// <param name="a2">要减去的BlockActiveModel</param>
        public static BlockActiveModel operator -(BlockActiveModel a1, BlockActiveModel a2)
        {
            // Removes from a1's lists in place, taking out one occurrence per item in a2; the
            // returned model shares those lists. BuffModel and SubEffectModel do not override
            // equality, so entries match only when they are the same object.
            foreach (BuffModel item in a2.Buffs)
            {
                if (a1.Buffs.Contains(item))
                {
                    a1.Buffs.Remove(item);
                }
            }

            foreach (BuffModel item in a2.DirectBuffs)
            {
                if (a1.DirectBuffs.Contains(item))
                {
                    a1.DirectBuffs.Remove(item);
                }
            }

            foreach (Prefix item in a2.Prefixs)
            {
                if (a1.Prefixs.Contains(item))
                {
                    a1.Prefixs.Remove(item);
                }
            }
            foreach (SubEffectModel item in a2.SubEffects)
            {
                if (a1.SubEffects.Contains(item))
                {
                    a1.SubEffects.Remove(item);
                }
            }
            // Numeric fields subtract and may go negative. Effect, RangeEffect and their
            // parameters are left unset in the result.
            return new BlockActiveModel
            {
                Coin = a1.Coin - a2.Coin,
                Damage = a1.Damage - a2.Damage,
                ShieldDamage = a1.ShieldDamage - a2.ShieldDamage,
                ShieldDamageRate = a1.ShieldDamageRate - a2.ShieldDamageRate,
                HealthDamage = a1.HealthDamage - a2.HealthDamage,
                HealthDamageRate = a1.HealthDamageRate - a2.HealthDamageRate,
                HpRecover = a1.HpRecover - a2.HpRecover,
                Shield = a1.Shield - a2.Shield,
                Buffs = a1.Buffs,
                Prefixs = a1.Prefixs,
                DirectBuffs = a1.DirectBuffs,
                SubEffects = a1.SubEffects
            };
        }
    }

    /// <summary>
    /// Pairs a buff with who it applies to, a tag and a round count.
    /// </summary>
    public class BuffModel
    {
        public BuffModel()
        {
        }

        public enum Target
        {
            Self,
            Target,
            Other
        }

        /// <summary>
        /// buff对象目标枚举
        /// </summary>
        public Target BuffTarget { get; set; }

        /// <summary>
        /// buff对象
        /// </summary>
        public BuffBase Buff { get; set; }

        /// <summary>
        /// buff生命的tag
        /// </summary>
        public int Tag { get; set; }

        /// <summary>
        /// buff的持续时间
        /// </summary>
        public int Round { get; set; }
    }

    /// <summary>
    /// The + operator reads SubEffect.ID to merge entries and SourceQuality to decide whose Param
    /// wins, so SubEffect must be non-null when models are added.
    /// </summary>
    public class SubEffectModel
    {
        public SubEffectModel(){}

        public float RunDelay { get; set; }
        
        /// <summary>
        /// 区块修饰效果
        /// </summary>
        public BaseSubEffect SubEffect { get; set; }
        
        /// <summary>
        /// SubEffectModel参数
        /// </summary>
        public int Param { get; set; }
        
        /// <summary>
        /// SubEffectModel效果品质
        /// </summary>
        public BlockQuality SourceQuality { get; set; }
    }
    public class CollectionModel
    {
        /// <summary>
        /// Starts as an empty list of block id strings.
        /// </summary>
        public List<string> DwarfBlockList = new List<string>();
    }

    public class ConfigModel
    {
        /// <summary>
        /// Both sound options default to enabled.
        /// </summary>
        public bool NeedMusic = true;
        public bool NeedSoundEffect = true;
    }
}
