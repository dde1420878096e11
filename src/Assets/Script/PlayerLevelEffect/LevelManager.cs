/*
 * Maps experience to a level through a fixed threshold table, and reports progress within the
 * current level as a fraction. It also builds perk instances for a player class, either all of
 * them through GetList or one from a saved name through GenerateInstance. The two switches list
 * the same fourteen Dwarf perks.
 */
using Assets.Script.Main;
using System.Collections.Generic;

namespace Assets.Script.PlayerLevelEffect
{
    public static class LevelManager 
    {
        /// <summary>
        /// These are cumulative experience thresholds, and the index is the level: level 0 starts
        /// at 0 exp and the top level, 10, starts at 300.
        /// </summary>
        static int[] exp = new int[] { 0, 10, 25, 45, 65, 95, 125, 160, 200,250, 300 };
        public static int[] Exp { get => exp; }

        public static int CheckLevel(int currentExp)
        {
            // At or above the last threshold the loop is skipped, so 300 or more exp gives level
            // 10.
            if (currentExp >= exp[exp.Length - 1])
            {
                return exp.Length - 1;
            }
            int returnLevel = 0;
            // The loop walks the ascending thresholds and keeps the last one reached. For 30 exp
            // it passes 0, 10 and 25, stops at 45, and returns 2. Negative exp meets no threshold
            // and stays at 0.
            for(int i = 0; i < exp.Length; i++)
            {
                if(currentExp >= exp[i])
                {
                    returnLevel = i;
                }
                else
                {
                    break;
                }
            }
            return returnLevel;
        }

        public static float CheckExpPercent(int lv,int currentExp)
        {
            // An out-of-range level is clamped into the table, so the lv + 1 lookup below cannot
            // run past the end.
            if(lv<0)
            {
                lv = 0;
            }
            if(lv >= Exp.Length)
            {
                lv = Exp.Length - 1;
            }
            // The top level has no next threshold, so it reports a full bar.
            if(lv ==Exp.Length - 1)
            {
                return 1;
            }
            float thisexp = exp[lv];
            float nextexp = exp[lv + 1];
            // The fraction is the exp gained within the level over that level's span: level 2 with
            // 30 exp gives (30 - 25) / (45 - 25) = 0.25.
            float thispercent = ((float)currentExp - thisexp) / (float)(nextexp-thisexp);
            // Exp already past the next threshold is capped at 1.
            if (thispercent > 1)
            {
                thispercent = 1;
            }
            return thispercent;
        }

        static Dictionary<string, int> classLevelEffect;
        /// <summary>
        /// Rebuilds a perk from its saved name, which is the class name stored by FirstRunEffect.
        /// Unknown names and classes other than Dwarf return null, so a new perk needs a case here
        /// as well as in GetList.
        /// </summary>
        public static BaseLevelEffect GenerateInstance(string effectName, Common.PlayerClass playerClass)
        {
            switch (playerClass)
            {
                case Common.PlayerClass.Dwarf:
                    switch (effectName)
                    {
                        case "ReduceDmgOnShield":
                            return new ReduceDmgOnShield();
                        case "BlockOnShield":
                            return new BlockOnShield();
                        case "IncreaseDmgOnRange":
                            return new IncreaseDmgOnRange();
                        case "ExtraCoin":
                            return new ExtraCoin();
                        case "ObstructOnShield":
                            return new ObstructOnShield();
                        case "HealOnShield":
                            return new HealOnShield();
                        case "RareLimit":
                            return new RareLimit();
                        case "EpicLimit":
                            return new EpicLimit();
                        case "CleanseOnHeal":
                            return new CleanseOnHeal();
                        case "ResistDebuff":
                            return new ResistDebuff();
                        case "Reborn":
                            return new Reborn();
                        case "DodgeOnRange":
                            return new DodgeOnRange();
                        case "ImproveDmgToElite":
                            return new ImproveDmgToElite();
                        case "ImproveDmgToBoss":
                            return new ImproveDmgToBoss();
                    }
                    // The break sends unmatched names to the null return.
                    break;
            }
            return null;
        }

        /// <summary>
        /// Each call returns new instances of every perk for the class, in a fixed order; a class
        /// with no case gets an empty list.
        /// </summary>
        public static List<BaseLevelEffect> GetList(Common.PlayerClass playerClass)
        {
            List<BaseLevelEffect> effectlist = new List<BaseLevelEffect>();
            switch (playerClass)
            {
                case Common.PlayerClass.Dwarf:
                    ReduceDmgOnShield reduceDmgOnShield = new ReduceDmgOnShield();
                    effectlist.Add(reduceDmgOnShield);
                    BlockOnShield blockOnShield = new BlockOnShield();
                    effectlist.Add(blockOnShield);
                    IncreaseDmgOnRange increaseDmgOnRange = new IncreaseDmgOnRange();
                    effectlist.Add(increaseDmgOnRange);
                    ExtraCoin extraCoin = new ExtraCoin();
                    effectlist.Add(extraCoin);
                    ObstructOnShield obstructOnShield = new ObstructOnShield();
                    effectlist.Add(obstructOnShield);
                    HealOnShield healOnShield = new HealOnShield();
                    effectlist.Add(healOnShield);
                    RareLimit rareLimit = new RareLimit();
                    effectlist.Add(rareLimit);
                    EpicLimit epicLimit = new EpicLimit();
                    effectlist.Add(epicLimit);
                    CleanseOnHeal cleanseOnHeal = new CleanseOnHeal();
                    effectlist.Add(cleanseOnHeal);
                    ResistDebuff resistDebuff = new ResistDebuff();
                    effectlist.Add(resistDebuff);
                    Reborn reborn = new Reborn();
                    effectlist.Add(reborn);
                    DodgeOnRange dodgeOnRange = new DodgeOnRange();
                    effectlist.Add(dodgeOnRange);
                    ImproveDmgToElite improveDmgToElite = new ImproveDmgToElite();
                    effectlist.Add(improveDmgToElite);
                    ImproveDmgToBoss improveDmgToBoss = new ImproveDmgToBoss();
                    effectlist.Add(improveDmgToBoss);
                    break;
            }
            return effectlist;
        }
    }
}
