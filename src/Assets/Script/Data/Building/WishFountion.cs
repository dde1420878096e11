/*
 * Defines the WishFountion building, which unlocks when the wood house reaches level 3 and has
 * five upgrade levels priced 200, 500, 800, 1200 and 1800 coins. The base class sets Level and
 * calls OnInit from Init, and builds the table below once, on first access to LevelList.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Script.Data.Building
{
    public class WishFountion : BuildingBase
    {
        /// <summary>
        /// Returns false both when the list lacks a wood house and when its level is below 3. For
        /// example, wood house level 2 keeps this locked.
        /// </summary>
        public override bool CheckEnable(List<BuildingBase> buildingList)
        {
            var woodHouse = buildingList.Find((t) => t.Type == BuildingType.WoodHouse);
            if (woodHouse == null)
            {
                return false;
            }
            if (woodHouse.Level >= 3)
            {
                return true;
            }

            return false;
        }
        public override string GetName()
        {
            return Local.GetBuildingText(BuildingText.WishFountion);
        }
        /// <summary>
        /// The cap is 5. At level 5, CheckNextLevel finds no Level 6 entry and returns false.
        /// </summary>
        protected override List<BuildingLevel> LoadLevel()
        {
            var levelList = new List<BuildingLevel>();

            var lv1 = new BuildingLevel
            {
                Coin = 200,
                Content = BuildingText.WishFountionLv1,
                Level = 1
            };
            levelList.Add(lv1);

            var lv2 = new BuildingLevel
            {
                Coin = 500,
                Content = BuildingText.WishFountionLv2,
                Level = 2
            };
            levelList.Add(lv2);

            var lv3 = new BuildingLevel
            {
                Coin = 800,
                Content = BuildingText.WishFountionLv3,
                Level = 3
            };
            levelList.Add(lv3);

            var lv4 = new BuildingLevel
            {
                Coin = 1200,
                Content = BuildingText.WishFountionLv4,
                Level = 4
            };
            levelList.Add(lv4);

            var lv5 = new BuildingLevel
            {
                Coin = 1800,
                Content = BuildingText.WishFountionLv5,
                Level = 5
            };
            levelList.Add(lv5);

            return levelList;
        }

        protected override void OnInit()
        {
            Type = BuildingType.WishFountion;
            // The icon path is spelled differently from the class and type names, so renaming one
            // does not change the other.
            IconPrefabPath = "WishFountain";
        }
    }
}
