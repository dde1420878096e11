/*
 * Holds game-wide state behind one lazily created instance: the stage list, user and player data,
 * config, collection, language, fonts and the building being placed. Init reads the stage list
 * asset and the saved user data, and it must run before GetNextStage, because Stages stays null
 * until then. PreLoadBlocks builds the three block id lists, sorted by quality, from resource
 * folders named after the player class. LoadBlocks can instead point those lists at the global
 * dwarf lists. Both fonts load from resources on their first read and are cached after that.
 */
using Assets.Script.Common;
using Assets.Script.Data;
using Assets.Script.Data.Building;
using Assets.Script.Data.Model;
using Assets.Script.Data.StorageScriptObject;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Script.Main
{
    public class GameManager
    {

        private static GameManager _instance = null;
        public static GameManager Instance
        {
            get
            {
                // The first read creates the instance and every later read returns that same
                // object. The private constructor stops other code from creating a second one.
                return _instance ?? (_instance = new GameManager());
            }
        }

        private GameManager()
        {

        }


        public void Init()
        {
            // The `as` cast gives null if the asset is missing or has another type, and the next
            // line then throws a NullReferenceException.
            var stageListStorage = Resources.Load(Global.StageListStorage) as StageListStorage;
            this.Stages = stageListStorage.Stages;
            var userinfo = UserData.GetUser();
            UserData.UpdataLockedBlocks();
            this.UserInfo = userinfo;
            this.Config = UserData.GetConfig();
            this.Collection = UserData.GetCollection();
        }

        public ADType ADtype
        {
            get;
            set;
        }

        public UserInfoModel UserInfo
        {
            get;
            set;
        }

        public PlayerInfoModel PlayerInfo
        {
            get;
            set;
        }

        public ConfigModel Config
        {
            get;
            set;
        }

        public CollectionModel Collection
        {
            get;
            set;
        }






        public List<StageStorage> Stages
        {
            get;
            set;
        }

        /// <summary>
        /// Finds the entry for the given stage, then picks one stage at random from those whose
        /// Level is exactly one higher. First throws InvalidOperationException if no entry matches.
        /// For example, from a Level 2 stage with three Level 3 stages, Range(0, 3) returns 0, 1 or
        /// 2, because the int overload excludes its upper bound. It returns StageText.None when no
        /// stage exists at the next level.
        /// </summary>
        public StageText GetNextStage(StageText stageStorage)
        {
            var currentStage = this.Stages.First(t => t.StageName == stageStorage);
            var nextLevel = currentStage.Level + 1;
            var nextStages = this.Stages.Where(t => t.Level == nextLevel).ToList();
            if (nextStages.Count == 0)
            {
                return StageText.None;
            }
            var num = UnityEngine.Random.Range(0, nextStages.Count());
            var next = nextStages[num].StageName;
            return next;
        }

        /// <summary>
        /// A player who has not learned yet starts at LearnLand. Everyone else starts at CurseCave.
        /// </summary>
        public StageText GetFirstStage(bool haslearned)
        {
            if (!haslearned)
            {
                return StageText.LearnLand;
            }
            return StageText.CurseCave;
        }



        /// <summary>
        /// Only PlayerClass.Dwarf assigns the lists. For any other class the caller's lists stay as
        /// they were passed in.
        /// </summary>
        public void LoadBlocks(ref List<string> normalList, ref List<string> rareList, ref List<string> epicList, PlayerClass playerClass)
        {
            if (playerClass == PlayerClass.Dwarf)
            {
                normalList = Global.AllDwarfNormalBlockList;
                rareList = Global.AllDwarfRareBlockList;
                epicList = Global.AllDwarfEpicBlockList;
            }
            

        }

        /// <summary>
        /// Replaces whatever lists the caller passed with new empty ones, so earlier contents are
        /// lost. It then scans the attack, defense, coin and potion folders in that order, so
        /// within each list the ids keep that folder order. Ids found in more than one folder are
        /// added again. A block whose Quality is none of the three cases is left out of every list.
        /// </summary>
        public void PreLoadBlocks(ref List<string> normalList, ref List<string> rareList, ref List<string> epicList, PlayerClass playerClass)
        {
            normalList = new List<string>();
            rareList = new List<string>();
            epicList = new List<string>();

            // The player class name is formatted into the folder path. An asset that is not a
            // GameObject, or has no BaseBlock component, gives null here and throws when Quality
            // is read.
            var attackBlocks = Resources.LoadAll(string.Format(Global.AttackBlockDir, playerClass.ToString()));
            foreach (var attackBlock in attackBlocks)
            {
                var block = (attackBlock as GameObject).GetComponent<BaseBlock>();
                switch (block.Quality)
                {
                    case BlockQuality.Epic:
                        epicList.Add(block.ID);
                        break;
                    case BlockQuality.Rare:
                        rareList.Add(block.ID);
                        break;
                    case BlockQuality.Normal:
                        normalList.Add(block.ID);
                        break;
                }
            }

            var defenseBlocks = Resources.LoadAll(string.Format(Global.DefenseBlockDir, playerClass.ToString()));
            foreach (var defenseBlock in defenseBlocks)
            {
                var block = (defenseBlock as GameObject).GetComponent<BaseBlock>();
                switch (block.Quality)
                {
                    case BlockQuality.Epic:
                        epicList.Add(block.ID);
                        break;
                    case BlockQuality.Rare:
                        rareList.Add(block.ID);
                        break;
                    case BlockQuality.Normal:
                        normalList.Add(block.ID);
                        break;
                }
            }

            var coinBlocks = Resources.LoadAll(string.Format(Global.CoinBlockDir, playerClass.ToString()));
            foreach (var coinBlock in coinBlocks)
            {
                var block = (coinBlock as GameObject).GetComponent<BaseBlock>();
                switch (block.Quality)
                {
                    case BlockQuality.Epic:
                        epicList.Add(block.ID);
                        break;
                    case BlockQuality.Rare:
                        rareList.Add(block.ID);
                        break;
                    case BlockQuality.Normal:
                        normalList.Add(block.ID);
                        break;
                }
            }

            var potionBlocks = Resources.LoadAll(string.Format(Global.PotionBlockDir, playerClass.ToString()));
            foreach (var potionBlock in potionBlocks)
            {
                var block = (potionBlock as GameObject).GetComponent<BaseBlock>();
                switch (block.Quality)
                {
                    case BlockQuality.Epic:
                        epicList.Add(block.ID);
                        break;
                    case BlockQuality.Rare:
                        rareList.Add(block.ID);
                        break;
                    case BlockQuality.Normal:
                        normalList.Add(block.ID);
                        break;
                }
            }





        }





        /// <summary>
        /// Stays Chinese until something assigns GameLanguage.
        /// </summary>
        Language language = Language.Chinese;
        public Language GameLanguage
        {
            get
            {
                return language;
            }
            set
            {
                language = value;
            }
        }

        private Font englishfont;
        public Font EnglishFont
        {
            get
            {
                // The getter retries the load on every read while the font is still null. Setting
                // the property to null makes the next read load it again.
                if (englishfont == null)
                {
                    englishfont = Resources.Load(Global.EnglishFont) as Font;
                }
                return englishfont;
            }
            set
            {
                englishfont = value;
            }

        }
        private Font chinesefont;
        public Font ChineseFont
        {
            get
            {
                if (chinesefont == null)
                {
                    // Loads and caches the same way as EnglishFont, using the Chinese font path.
                    chinesefont = Resources.Load(Global.ChineseFont) as Font;

                }
                return chinesefont;
            }
            set
            {
                chinesefont = value;
            }
        }


        /// <summary>
        /// This property only holds a value; no method in this class reads or assigns it.
        /// </summary>
        public BuildingBase CurrentSetBuilding
        {
            get;
            set;
        }
    }
}
