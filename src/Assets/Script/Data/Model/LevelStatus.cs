/*
 * Serializable record of a player's level, experience, an experience minimum, a set of integer and
 * flag modifiers tied to levelling, and a list of effect parameters. Every field is private and
 * serialized, with a plain get/set property in front of it. This lets the record be saved with the
 * player while code reads and writes it through the properties.
 */
using System;
using System.Collections.Generic;
using Assets.Script.Common;
using Assets.Script.PlayerLevelEffect;

namespace Assets.Script.Data.Model
{
    /// <summary>
    /// Serializable together with SerializeField on the private fields lets Unity's serializer
    /// store them even though they are not public.
    /// </summary>
    [Serializable]
    public class LevelStatus
    {
        [UnityEngine.SerializeField]
        int lv;
        [UnityEngine.SerializeField]
        int exp;
        [UnityEngine.SerializeField]
        int getExpMin;
        [UnityEngine.SerializeField]
        int reduceDmgOnShield;
        [UnityEngine.SerializeField]
        int blockOnShield;
        [UnityEngine.SerializeField]
        int increaseDmgOnRange;
        [UnityEngine.SerializeField]
        int extraCoinChance;
        [UnityEngine.SerializeField]
        int obstructOnShield;
        [UnityEngine.SerializeField]
        int healOnShieldRate;
        [UnityEngine.SerializeField]
        bool increaseRareLimit;
        [UnityEngine.SerializeField]
        bool increaseEpicLimit;
        [UnityEngine.SerializeField]
        int cleanseOnHealChance;
        [UnityEngine.SerializeField]
        int resisDebuffChange;
        [UnityEngine.SerializeField]
        int reborn;
        [UnityEngine.SerializeField]
        int dodgeOnRange;
        [UnityEngine.SerializeField]
        int imporveDmgToElite;
        [UnityEngine.SerializeField]
        int imporveDmgToBoss;
        [UnityEngine.SerializeField]
        List<LevelEffectParam> effectList;

        /// <summary>
        /// Every numeric field starts at zero and both flags start false. getExpMin and the two
        /// imporveDmg fields are not listed but keep the int default of zero. effectList starts
        /// empty rather than null.
        /// </summary>
        public LevelStatus() { lv = 0; exp = 0; effectList = new List<LevelEffectParam>(); reduceDmgOnShield = 0; blockOnShield = 0; increaseDmgOnRange = 0; extraCoinChance = 0; obstructOnShield = 0; healOnShieldRate = 0; increaseRareLimit = false; increaseEpicLimit = false; cleanseOnHealChance = 0; resisDebuffChange = 0; reborn = 0; dodgeOnRange = 0; }

        public int Lv { get { return lv; } set { lv = value; } }
        public int Exp { get { return exp; } set { exp = value; } }
        /// <summary>
        /// Left at zero by the constructor; UserData.CreatePlayer sets it from
        /// DwarfTemplate.GetExpMin, which is 8, right after creating a new status.
        /// </summary>
        public int GetExpMin { get { return getExpMin; } set { getExpMin = value; } }

        public int ReduceDmgOnShield { get { return reduceDmgOnShield; } set { reduceDmgOnShield = value; } }
        public int BlockOnShield { get { return blockOnShield; } set { blockOnShield = value; } }
        public int IncreaseDmgOnRange { get { return increaseDmgOnRange; } set { increaseDmgOnRange = value; } }
        public int ExtraCoinChance { get { return extraCoinChance; } set { extraCoinChance = value; } }
        public int ObstructOnShield { get { return obstructOnShield; } set { obstructOnShield = value; } }
        public int HealOnShieldRate { get { return healOnShieldRate; } set { healOnShieldRate = value; } }
        public bool IncreaseRareLimit { get { return increaseRareLimit; } set { increaseRareLimit = value; } }
        public bool IncreaseEpicLimit { get { return increaseEpicLimit; } set { increaseEpicLimit = value; } }
        public int CleanseOnHealChance { get { return cleanseOnHealChance; } set { cleanseOnHealChance = value; } }
        public int ResisDebuffChange { get { return resisDebuffChange; } set { resisDebuffChange = value; } }

        public int Reborn { get { return reborn; } set { reborn = value; } }
        public int DodgeOnRange { get { return dodgeOnRange; } set { dodgeOnRange = value; } }
        public int ImporveDmgToElite { get { return imporveDmgToElite; } set { imporveDmgToElite = value; } }
        public int ImporveDmgToBoss { get { return imporveDmgToBoss; } set { imporveDmgToBoss = value; } }

        /// <summary>
        /// The setter replaces the list wholesale, so it can also store null.
        /// </summary>
        public List<LevelEffectParam> EffectList { get { return effectList; } set { effectList = value; } }
    }

}
