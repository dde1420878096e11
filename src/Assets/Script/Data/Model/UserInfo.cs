/*
 * Data kept for the user across runs, plus a serializable building/level pair used to save the
 * building dictionary.
 */
using Assets.Script.Common;
using System;
using System.Collections.Generic;

namespace Assets.Script.Data.Model
{
    public class UserInfoModel
    {
        public bool HasRunningGame;
        /// <summary>
        /// Not written as it is; UserData copies it into buildingSaveList on save and rebuilds it
        /// from that list on load.
        /// </summary>
        public Dictionary<BuildingType, int> BuildingList = new Dictionary<BuildingType, int>();
        public int Coin;
        public int DwarfLv = 1;
        public bool HasLearned;
        public int PrincessLv = 1;
        public List<BuildingSaveList> buildingSaveList = new List<BuildingSaveList>();
    }

    [Serializable]
    public class BuildingSaveList
    {
        [UnityEngine.SerializeField]
        BuildingType type;
        [UnityEngine.SerializeField]
        int buildinglv;

        public BuildingType Type { get { return type; } set { type = value; } }
        public int BuildingLv { get { return buildinglv; } set { buildinglv = value; } }
    }

}
