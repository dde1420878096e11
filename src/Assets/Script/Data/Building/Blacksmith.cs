/*
 * Defines the blacksmith building. It unlocks once the wood house reaches level 1 and has three
 * upgrade levels costing 300, 800 and 1000 coins. BuildingBase calls OnInit from Init and calls
 * LoadLevel lazily through LevelList, so these overrides only supply data.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Script.Data.Building
{
    public class Blacksmith : BuildingBase
    {
        /// <summary>
        /// Finds the wood house by Type in the list passed in, so the wood house must already be
        /// initialised. For example, wood house level 0 or no wood house gives false, and level 1
        /// or more gives true.
        /// </summary>
        public override bool CheckEnable(List<BuildingBase> buildingList)
        {
            var woodHouse = buildingList.Find((t) => t.Type == BuildingType.WoodHouse);
            if (woodHouse == null)
            {
                return false;
            }
            if (woodHouse.Level >= 1)
            {
                return true;
            }
            return false;
        }

        public override string GetName()
        {
            return Local.GetBuildingText(BuildingText.Blacksmith);
        }

        protected override List<BuildingLevel> LoadLevel()
        {
            var levelList = new List<BuildingLevel>();

            // Coin is the price of reaching this Level. CheckNextLevel looks entries up by Level,
            // not by list position.
            var lv1 = new BuildingLevel
            {
                Coin = 300,
                Content = BuildingText.BlacksmithLv1,
                Level = 1
            };
            levelList.Add(lv1);

            var lv2 = new BuildingLevel
            {
                Coin = 800,
                Content = BuildingText.BlacksmithLv2,
                Level = 2
            };
            levelList.Add(lv2);

            var lv3 = new BuildingLevel
            {
                Coin = 1000,
                Content = BuildingText.BlacksmithLv3,
                Level = 3
            };
            levelList.Add(lv3);

            return levelList;
        }

        protected override void OnInit()
        {
            Type = BuildingType.Blacksmith;
            IconPrefabPath = "BlacksmithIcon";
        }
    }
}
