/*
 * Base type for upgradable buildings. A subclass sets its Type and icon in OnInit and supplies its
 * cost table in LoadLevel. This class keeps the current level and answers whether the next upgrade
 * is affordable or the level is at its cap. Init must run before other buildings' CheckEnable can
 * match this one by Type.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Script.Data.Building
{
    public abstract class BuildingBase
    {
        /// <summary>
        /// Null until LevelList is first read; LoadLevel then runs once and the result is reused.
        /// </summary>
        private List<BuildingLevel> levelList = null;


        public BuildingType Type { get; set; }
        public int Level { get; set; }

        public string IconPrefabPath { get; set; }


        protected abstract void OnInit();

        public void Init(int lv)
        {
            Level = lv;
            OnInit();
        }

        public abstract string GetName();

        public List<BuildingLevel> LevelList
        {
            get
            {
                if (levelList == null)
                {
                    levelList = LoadLevel();
                }
                return levelList;
            }
        }
        public abstract bool CheckEnable(List<BuildingBase> buildingList);
        protected abstract List<BuildingLevel> LoadLevel();

        /// <summary>
        /// The entry for the next upgrade has Level one above the current level, e.g. a level 0
        /// building uses the Level 1 cost; at max level none is found and false is returned.
        /// </summary>
        public virtual bool CheckNextLevel()
        {
            var nextLevel = LevelList.Find((t) => t.Level == Level + 1);
            if (nextLevel == null)
            {
                return false;
            }

            // Reads the balance from the GameManager singleton, so Instance and UserInfo must
            // exist. A balance equal to the cost counts as enough.
            if (Main.GameManager.Instance.UserInfo.Coin >= nextLevel.Coin)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares against the highest Level in the table, so a wood house at 9 is maxed. Max
        /// throws if LoadLevel returns an empty list.
        /// </summary>
        public virtual bool CheckMaxLevel()
        {
            var maxLevel = LevelList.Max((t) => t.Level);
            if (Level >= maxLevel)
            {
                return true;
            }
            return false;
        }
    }

}
