/*
 * Acts as one shared static store of battle-grid and movement numbers, slot caps, resource paths,
 * colors and sound paths, plus caches that fill themselves on first read. The block-name lists and
 * the building list ask GameManager.Instance to load them whenever they are null or empty, so
 * GameManager.Instance, its PlayerInfo and its UserInfo must be ready before those getters are
 * first read. The buff prefabs are loaded from Resources on first access and then kept. Every
 * member is public and writable, so any code can change these values for all readers at run time.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Data.Building;
using Assets.Script.Main;

namespace Assets.Script.Common
{
    public static class Global
    {
        //开发时用
        public static int BattleXNum = 6;   //战斗区块的横向数量
        /// <summary>
        /// With BattleXNum, the default grid is 6 across by 8 down, 48 blocks in all.
        /// </summary>
        public static int BattleYNum = 8;   //战斗区块的纵向数量

        public static float BattleBlockScale = 0.53f;   //战斗时区块的缩放
        public static float BattleBlockSplit = 1.8f;   //战斗时区块之间的间隔
        public static Vector2 BattleBlockStartPos = new Vector2(-4.5f, -6.6f);    //战斗时第一个区块的坐标

        public static float PlayerMoveSpeed = 0.3f; //玩家移动速度
        public static float EnemyMoveSpeed = 0.3f; //遇到敌人移动速度

        public static int NormalSlotMax = 5; //普通类区块槽上限
        public static int RareSlotMax = 3; //稀有类区块槽上限
        public static int EpicSlotMax = 1; //史诗类区块槽上限

        public static float defaultShowTime = 0.2f;   //区块出现时默认持续时间0.2s

        #region Global String Value
        /// <summary>
        /// Ends in a slash, so an asset name such as UserInfoAsset can be appended to it directly.
        /// </summary>
        public static string AssetPath = @"Assets/Data/";
        public static string UserInfoAsset = "UserInfoAsset";
        public static string CurrentPlayerAsset = "CurrentPlayerAsset";

        public static string PlayerBlockDir = "Prefab/Block/Player";

        /// <summary>
        /// The {0} placeholder must be filled with string.Format before the path is usable; for
        /// example, string.Format(AttackBlockDir, "Dwarf") gives "Prefab/Block/Dwarf/Attack". The
        /// same holds for the coin, defense and potion folders.
        /// </summary>
        public static string AttackBlockDir = "Prefab/Block/{0}/Attack";
        public static string CoinBlockDir = "Prefab/Block/{0}/Coin";
        public static string DefenseBlockDir = "Prefab/Block/{0}/Defense";
        public static string PotionBlockDir = "Prefab/Block/{0}/Potion";
        public static string BuildingIconDir = "Prefab/Building";
        public static string BuffDir = "Prefab/Buff";

        public static string EnglishFont = "Font/english";
        public static string ChineseFont = "Font/chinese";

        public static string StageListStorage = "Stage/Stages";
        #endregion

        #region
        /// <summary>
        /// Channels are written as 0–255 values divided by 255 to fit Unity's 0–1 range, e.g. 17.0f
        /// / 255 ≈ 0.067; the three-argument Color constructor leaves alpha at 1.
        /// </summary>
        public static Color PlayerBlockColor = new Color(17.0f / 255, 195.0f / 255, 142.0f / 255);
        /// <summary>
        /// Each float whose name ends in HDR is kept beside the color with the same name above it.
        /// </summary>
        public static float PlayerBlockColorHDR = 1.0f;
        public static Color EventBlockColor = Color.white;
        public static float EventBlockColorHDR = 1.0f;
        public static Color NormalEnemyBorder = new Color(173.0f / 255, 46.0f / 255, 0);
        public static float NormalEnemyBorderHDR = 0.5f;
        public static Color NatureBoder = new Color(137.0f / 255, 137.0f / 255, 137.0f / 255, 1.0f);
        public static float NatureBoderHDR = 1.0f;
        public static Color NormalColor = new Color(51.0f / 255, 51.0f / 255, 59.0f / 255);
        public static Color RareColor = new Color(34.0f / 255, 43.0f / 255, 98.0f / 255);
        public static Color EpicColor = new Color(144.0f / 255, 118.0f / 255, 7.0f / 255);
        public static Color EliteColor = new Color(125.0f / 255, 0, 0);
        public static Color BossColor = new Color(204.0f / 255, 138.0f / 255, 38.0f / 255);

        public static Color BuffBorderColor = Color.green;
        public static Color DebuffBorderColor = Color.red;
        public static Color NatureBorderColor = Color.blue;
        #endregion

        #region

        /// <summary>
        /// Backing caches for the block-name lists, with three lists for the current player's class
        /// and three for the Dwarf class. They start as empty lists, so the first getter read
        /// triggers a load.
        /// </summary>
        private static List<string> allNormalBlockList = new List<string>();
        private static List<string> allRareBlockList = new List<string>();
        private static List<string> allEpicBlockList = new List<string>();

        private static List<string> allDwarfNormalBlockList = new List<string>();
        private static List<string> allDwarfRareBlockList = new List<string>();
        private static List<string> allDwarfEpicBlockList = new List<string>();
        public static List<string> AllNormalBlockList
        {
            get
            {
                // Null and empty both count as not loaded. Because all three lists are passed by
                // ref, this one call can also fill or replace the rare and epic lists, so a later
                // read of AllRareBlockList may skip loading. If the loader leaves this list empty,
                // every read calls it again.
                if (allNormalBlockList == null || allNormalBlockList.Count == 0)
                {
                    // The class comes from PlayerInfo at load time; the lists keep that content
                    // until a setter assigns null or an empty list, which forces a reload on the
                    // next read.
                    GameManager.Instance.LoadBlocks(ref allNormalBlockList, ref allRareBlockList, ref allEpicBlockList, GameManager.Instance.PlayerInfo.Playerclass);
                }
                return allNormalBlockList;
            }

            set
            {
                allNormalBlockList = value;
            }
        }

        public static List<string> AllRareBlockList
        {
            get
            {
                // Same rule as AllNormalBlockList: reading this list first loads all three lists
                // for the player's class.
                if (allRareBlockList == null || allRareBlockList.Count == 0)
                {
                    GameManager.Instance.LoadBlocks(ref allNormalBlockList, ref allRareBlockList, ref allEpicBlockList, GameManager.Instance.PlayerInfo.Playerclass);
                }
                return allRareBlockList;
            }

            set
            {
                allRareBlockList = value;
            }
        }

        public static List<string> AllEpicBlockList
        {
            get
            {
                if (allEpicBlockList == null || allEpicBlockList.Count == 0)
                {
                    GameManager.Instance.LoadBlocks(ref allNormalBlockList, ref allRareBlockList, ref allEpicBlockList, GameManager.Instance.PlayerInfo.Playerclass);
                }

                return allEpicBlockList;
            }

            set
            {
                allEpicBlockList = value;
            }
        }

        public static List<string> AllDwarfNormalBlockList
        {
            get
            {
                if (allDwarfNormalBlockList == null || allDwarfNormalBlockList.Count == 0)
                {
                    // These lists go through PreLoadBlocks with a fixed PlayerClass.Dwarf rather
                    // than the class in PlayerInfo.
                    GameManager.Instance.PreLoadBlocks(ref allDwarfNormalBlockList, ref allDwarfRareBlockList, ref allDwarfEpicBlockList, PlayerClass.Dwarf);
                }
                return allDwarfNormalBlockList;
            }

            set
            {
                allDwarfNormalBlockList = value;
            }
        }

        public static List<string> AllDwarfRareBlockList
        {
            get
            {
                if (allDwarfRareBlockList == null || allDwarfRareBlockList.Count == 0)
                {
                    GameManager.Instance.PreLoadBlocks(ref allDwarfNormalBlockList, ref allDwarfRareBlockList, ref allDwarfEpicBlockList, PlayerClass.Dwarf);
                }
                return allDwarfRareBlockList;
            }

            set
            {
                allDwarfRareBlockList = value;
            }
        }

        public static List<string> AllDwarfEpicBlockList
        {
            get
            {
                if (allDwarfEpicBlockList == null || allDwarfEpicBlockList.Count == 0)
                {
                    GameManager.Instance.PreLoadBlocks(ref allDwarfNormalBlockList, ref allDwarfRareBlockList, ref allDwarfEpicBlockList, PlayerClass.Dwarf);
                }

                return allDwarfEpicBlockList;
            }

            set
            {
                allDwarfEpicBlockList = value;
            }
        }
        #endregion


        #region GameObject
        /// <summary>
        /// These are plain auto-properties with no loading; they stay null until other code assigns
        /// them.
        /// </summary>
        public static GameObject BlockBackground { get; set; }
        public static GameObject BlockController { get; set; }
        public static GameObject BlockShadow { get; set; }
        public static GameObject BlockRangeShow { get; set; }
        public static GameObject BlockEnemyStatus { get; set; }
        public static GameObject BlockEnemyRewardChest { get; set; }
        public static GameObject BlockSlotCount { get; set; }

        private static GameObject beePoisonBuff = null;
        public static GameObject BeePoisonBuff
        {
            get
            {
                // Unity's overloaded == treats a destroyed object as null, and the as cast yields
                // null for anything that is not a GameObject, so a failed load is retried on the
                // next read.
                if (beePoisonBuff == null)
                {
                    // BuffDir + "/BeePoisonBuff" gives the Resources path
                    // "Prefab/Buff/BeePoisonBuff".
                    beePoisonBuff = Resources.Load(BuffDir + "/BeePoisonBuff") as GameObject;
                }
                return beePoisonBuff;
            }
        }
        private static GameObject unhealBuff = null;
        public static GameObject UnhealBuff
        {
            get
            {
                if (unhealBuff == null)
                {
                    // Same load-once pattern, from "Prefab/Buff/UnhealBuff".
                    unhealBuff = Resources.Load(BuffDir + "/UnhealBuff") as GameObject;
                }
                return unhealBuff;
            }
        }
        private static GameObject rafflesiaAimBuff = null;
        public static GameObject RafflesiaAimBuff
        {
            get
            {
                if (rafflesiaAimBuff == null)
                {
                    // Same load-once pattern, from "Prefab/Buff/RafflesiaAimBuff".
                    rafflesiaAimBuff = Resources.Load(BuffDir + "/RafflesiaAimBuff") as GameObject;
                }
                return rafflesiaAimBuff;
            }
        }

        /// <summary>
        /// Plain settable references; nothing here loads them.
        /// </summary>
        public static GameObject EmojiSleep { get; set; }
        public static GameObject EmojiShock { get; set; }
        #endregion

        #region Tile
        public static List<BuildingBase> BuildingList
        {
            get
            {
                // The first read sees the empty initial list and calls
                // BuildingManager.LoadAllBuilding with the current UserInfo. A null or empty
                // result is loaded again on every read.
                if (buildingList == null || buildingList.Count == 0)
                {
                    buildingList = BuildingManager.LoadAllBuilding(GameManager.Instance.UserInfo);
                }
                return buildingList;
            }

            set
            {
                buildingList = value;
            }
        }

        #endregion

        #region Sound
        /// <summary>
        /// Audio clip paths have no extension, the same form as the prefab paths above.
        /// </summary>
        public static string UIButtonSound = "Audio/UI/ButtonPush";
        public static string DefaultShowSound = "Audio/Block/Base/defaultShow3";
        public static string DefaultLinkSound = "Audio/Block/Base/defaultLink";
        public static string DefaultUnlinkSound = "Audio/Block/Base/defaultUnlink";
        public static string DefaultActiveSound = "Audio/Block/Base/defaultActive";

        #endregion

        #region Building

        /// <summary>
        /// Backing field for BuildingList. It is declared after the property, which C# allows, and
        /// it starts as an empty list.
        /// </summary>
        private static List<BuildingBase> buildingList = new List<BuildingBase>();

        #endregion
    }
}
