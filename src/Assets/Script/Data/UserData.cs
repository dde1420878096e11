/*
 * Loads and saves the game's data as whole model files through FileHelper, in a Save folder under
 * Unity's persistent data path. The config, collection and user getters create the folder if
 * needed. When their file is missing or cannot be read, they write a fresh default model and
 * return it. The player and game-status loaders return null when their file is absent. The user's
 * building levels live in a dictionary in memory and pass through a list on disk. SetNewPlayer
 * clears the user's running-game flag, fills a new player from DwarfTemplate through CreatePlayer
 * and writes it.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Data.PlayerTemplate;
using Assets.Script.Main;
using FlexFramwork.Libary;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Script.Data
{
    public static class UserData
    {
        /// <summary>
        /// Each file name below starts with a slash and is appended to this folder, so dirpath +
        /// ConfigFilePath ends in /Save/Config.sav.
        /// </summary>
        static string dirpath = Application.persistentDataPath + "/Save";
        static string userfilepath = "/user.sav";
        static string playerfilepath = "/playser.sav";
        static string stagefilepath = "/stage.sav";
        static string LockedBlock = "/lock.sav";
        static string ConfigFilePath = "/Config.sav";
        static string CollectionFilePath = "/Collection.sav";



        public static ConfigModel GetConfig()
        {
            // Creating the folder first gives the default write below somewhere to go on a first
            // launch.
            if (!FileHelper.IsDirectoryExists(dirpath))
            {
                FileHelper.CreateDirectory(dirpath);
            }
            ConfigModel model = null;
            if (FileHelper.IsFileExists(dirpath + ConfigFilePath))
            {
                try
                {
                    model = FileHelper.GetData<ConfigModel>(dirpath + ConfigFilePath);
                }
                catch
                {
                    // A file that fails to load is overwritten with defaults, so its old contents
                    // are lost.
                    model = new ConfigModel();
                    FileHelper.SetData(dirpath + ConfigFilePath, model);
                }
            }
            else
            {
                model = new ConfigModel();
                FileHelper.SetData(dirpath + ConfigFilePath, model);
            }
            return model;
        }

        public static void SaveConfig(ConfigModel model)
        {
            FileHelper.SetData(dirpath + ConfigFilePath, model);
        }

        public static CollectionModel GetCollection()
        {
            if (!FileHelper.IsDirectoryExists(dirpath))
            {
                FileHelper.CreateDirectory(dirpath);
            }
            CollectionModel model = null;
            if (FileHelper.IsFileExists(dirpath + CollectionFilePath))
            {
                try
                {
                    model = FileHelper.GetData<CollectionModel>(dirpath + CollectionFilePath);
                }
                catch
                {
                    // Same recovery as GetConfig: bad data is replaced on disk by an empty model.
                    model = new CollectionModel();
                    FileHelper.SetData(dirpath + CollectionFilePath, model);
                }
            }
            else
            {
                model = new CollectionModel();
                FileHelper.SetData(dirpath + CollectionFilePath, model);
            }
            return model;
        }

        public static void SaveCollection(CollectionModel model)
        {
            FileHelper.SetData(dirpath + CollectionFilePath, model);
        }

        public static UserInfoModel GetUser()
        {
            if (!FileHelper.IsDirectoryExists(dirpath))
            {
                FileHelper.CreateDirectory(dirpath);
            }
            UserInfoModel model = null;
            if (FileHelper.IsFileExists(dirpath + userfilepath))
            {
                try
                {
                    model = FileHelper.GetData<UserInfoModel>(dirpath + userfilepath);
                    // Rebuilds the dictionary from the saved list. Dictionary.Add throws on a
                    // repeated Type, which drops into the catch below and resets the whole user.
                    foreach (BuildingSaveList buildings in model.buildingSaveList)
                    {
                        model.BuildingList.Add(buildings.Type, buildings.BuildingLv);
                    }
                }
                catch
                {
                    // Any failure to load or rebuild resets the user to defaults and writes them
                    // out.
                    model = new UserInfoModel();
                    FileHelper.SetData(dirpath + userfilepath, model);
                }
            }
            else
            {
                model = new UserInfoModel();
                FileHelper.SetData(dirpath + userfilepath, model);
            }
            return model;
        }

        /// <summary>
        /// Save through this method rather than by a direct write, so the building list stays in
        /// step with the dictionary.
        /// </summary>
        public static void SaveUserInfo(UserInfoModel user)
        {
            // Clearing first keeps the list an exact copy of BuildingList; without it, each save
            // would append duplicates.
            user.buildingSaveList.Clear();
            foreach (KeyValuePair<BuildingType, int> building in user.BuildingList)
            {
                user.buildingSaveList.Add(new BuildingSaveList { Type = building.Key, BuildingLv = building.Value });
            }
            FileHelper.SetData(dirpath + userfilepath, user);
        }

        public static PlayerInfoModel SetNewPlayer(UserInfoModel userinfo, PlayerClass playerClass)
        {
            // Any running game is marked over and saved before the new player is built.
            userinfo.HasRunningGame = false;
            SaveUserInfo(userinfo);
            Debug.Log(dirpath + playerfilepath);
            PlayerInfoModel model = null;
            model = new PlayerInfoModel();
            if (!userinfo.HasLearned)
            {
                // On a first start the flag is stored before building, and CreatePlayer gets
                // false, the value the flag had before this call.
                userinfo.HasLearned = true;
                SaveUserInfo(userinfo);
                CreatePlayer(ref model, playerClass, false);
            }
            else
            {
                CreatePlayer(ref model, playerClass, true);
            }

            // Writing here replaces any earlier player file.
            FileHelper.SetData(dirpath + playerfilepath, model);
            return model;
        }

        public static void CreatePlayer(ref PlayerInfoModel player, PlayerClass playerClass, bool haslearned)
        {
            // Only Dwarf is filled in; any other class leaves the passed player as it was
            // constructed.
            switch (playerClass)
            {
                case PlayerClass.Dwarf:
                    player.Playerclass = PlayerClass.Dwarf;
                    player.NormalBlocks = new List<PlayerOwnedBlock>();
                    player.RareBlocks = new List<PlayerOwnedBlock>();
                    player.EpicBlocks = new List<PlayerOwnedBlock>();
                    foreach (var blockid in DwarfTemplate.NormalBlockOrigin)
                    {
                        // Each template ID becomes a level-0 block whose prefab is looked up by ID
                        // and class.
                        player.NormalBlocks.Add(new PlayerOwnedBlock { BlockID = blockid, BlockLv = 0, BlockPrefab = BlockHelper.GetBlockPrefabByID(blockid, playerClass) });
                    }
                    // Take keeps at most the slot maximum: four template IDs with a maximum of
                    // three keep the first three.
                    player.NormalBlocks = player.NormalBlocks.Take(Global.NormalSlotMax).ToList();
                    foreach (var blockid in DwarfTemplate.RareBlockOrigin)
                    {
                        player.RareBlocks.Add(new PlayerOwnedBlock { BlockID = blockid, BlockLv = 0, BlockPrefab = BlockHelper.GetBlockPrefabByID(blockid, playerClass) });
                    }
                    player.RareBlocks = player.RareBlocks.Take(Global.RareSlotMax).ToList();
                    foreach (var blockid in DwarfTemplate.EpicBlockOrigin)
                    {
                        player.EpicBlocks.Add(new PlayerOwnedBlock { BlockID = blockid, BlockLv = 0, BlockPrefab = BlockHelper.GetBlockPrefabByID(blockid, playerClass) });
                    }
                    player.EpicBlocks = player.EpicBlocks.Take(Global.EpicSlotMax).ToList();
                    // Every slot count starts at its maximum.
                    player.CurrentEpicSlot = Global.EpicSlotMax;
                    player.CurrentNormalSlot = Global.NormalSlotMax;
                    player.CurrentRareSlot = Global.RareSlotMax;
                    // Template values go in here: 80 HP, a shield maximum of 25 and 5 damage.
                    player.Init(DwarfTemplate.HpOrigin, DwarfTemplate.ShieldMaxOrigin, DwarfTemplate.DamageOrigin);
                    player.EpicPercent = DwarfTemplate.EpicPercent;
                    player.RarePercent = DwarfTemplate.RarePercent;
                    player.EpicMax = DwarfTemplate.EpicMax;
                    player.RareMax = DwarfTemplate.RareMax;
                    player.Coin = DwarfTemplate.CoinOrigin;
                    // The stage depends on the learned flag, which is passed through to
                    // GameManager.
                    player.Stage = GameManager.Instance.GetFirstStage(haslearned);
                    player.HasSaved = false;
                    // The new status leaves GetExpMin at zero, so it must be set from the
                    // template, here to 8.
                    player.LvStatus = new LevelStatus();
                    player.LvStatus.GetExpMin = DwarfTemplate.GetExpMin;

                    break;
                default:
                    break;
            }

        }

        public static void SavePlayerInfo(PlayerInfoModel model)
        {
            // Each buff gets SerializeBuffNum called before the write, so whatever that method
            // stores is captured in the file.
            foreach (var buff in model.Buffs)
            {
                buff.SerializeBuffNum();
            }
            FileHelper.SetData(dirpath + playerfilepath, model);
        }

        public static void SaveGameStatus(GameStatusModel model)
        {
            FileHelper.SetData(dirpath + stagefilepath, model);
        }

        public static Model.PlayerInfoModel LoadPlayer()
        {
            try
            {
                if (FileHelper.IsFileExists(dirpath + playerfilepath))
                {
                    // The loaded BlockPrefab of every owned block is replaced by a fresh lookup
                    // from its BlockID and the player's class.
                    var player = FileHelper.GetData<PlayerInfoModel>(dirpath + playerfilepath);
                    foreach (var normalblocks in player.NormalBlocks)
                    {
                        normalblocks.BlockPrefab = BlockHelper.GetBlockPrefabByID(normalblocks.BlockID, player.Playerclass);
                    }
                    foreach (var rareblocks in player.RareBlocks)
                    {
                        rareblocks.BlockPrefab = BlockHelper.GetBlockPrefabByID(rareblocks.BlockID, player.Playerclass);
                    }
                    foreach (var epicblocks in player.EpicBlocks)
                    {
                        epicblocks.BlockPrefab = BlockHelper.GetBlockPrefabByID(epicblocks.BlockID, player.Playerclass);
                    }
                    return player;
                }
                return null;
            }
            catch
            {
                // Any failure, including a read error or a null block list, returns null just as a
                // missing file does.
                return null;
            }
        }

        public static Model.GameStatusModel LoadGameStatus()
        {
            // Unlike the other loaders there is no try here, so a read error reaches the caller; a
            // missing file gives null.
            if (FileHelper.IsFileExists(dirpath + stagefilepath))
            {
                var model = FileHelper.GetData<GameStatusModel>(dirpath + stagefilepath);
                return model;
            }

            return null;
        }

        public static Object GetPlayerBlockPrefab(PlayerClass playerClass)
        {
            // Both branches look up block ID 1-1 with the given class.
            switch (playerClass)
            {
                case PlayerClass.Dwarf:
                    var one = BlockHelper.GetBlockPrefabByID("1-1", playerClass);
                    return one;
                default:
                    var two = BlockHelper.GetBlockPrefabByID("1-1", playerClass);
                    return two;
            }
        }

        public static void UpdataLockedBlocks()
        {
            LockedBlockTemplateModel savemodel = null;
            if (FileHelper.IsFileExists(dirpath + LockedBlock))
            {
                try
                {
                    savemodel = FileHelper.GetData<LockedBlockTemplateModel>(dirpath + LockedBlock);
                }
                catch
                {
                    // A missing or unreadable lock file starts from Version 0 with no IDs.
                    savemodel = new LockedBlockTemplateModel();
                    savemodel.Version = 0;
                    savemodel.DwarfBlocksId = new List<string>();
                }
            }
            else
            {
                savemodel = new LockedBlockTemplateModel();
                savemodel.Version = 0;
                savemodel.DwarfBlocksId = new List<string>();
            }

            var newmodel = new LockedBlockTemplate().GetLockBlocks();
            newmodel.OrderBy(t => t.Version);
            // Every template newer than the saved version adds the IDs not yet present. For
            // example, saved Version 0 and the single Version 1 template with no IDs leave the
            // list unchanged.
            foreach (var model in newmodel)
            {
                if (model.Version > savemodel.Version)
                {
                    foreach (var id in model.DwarfBlocksId)
                    {
                        if (!savemodel.DwarfBlocksId.Contains(id))
                        {
                            savemodel.DwarfBlocksId.Add(id);
                        }
                    }
                }
            }
            // The merged result is always written back, even when nothing changed.
            FileHelper.SetData(dirpath + LockedBlock, savemodel);
        }

    }
}
