/*
 * Defines the wood house, the root of the unlock chain. It is always enabled, and its level gates
 * the blacksmith at level 1 and the WishFountion at level 3. It has nine upgrade levels with costs
 * from 50 to 2000 coins. As with the other buildings, Init sets Level and calls OnInit for Type
 * and icon, and LevelList builds the table lazily.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Script.Data.Building
{
    public class WoodHouse : BuildingBase
    {
        /// <summary>
        /// Has no prerequisite, so a new profile with every building at level 0 can start here.
        /// </summary>
        public override bool CheckEnable(List<BuildingBase> buildingList)
        {
            return true;
        }

        public override string GetName()
        {
            return Local.GetBuildingText(BuildingText.WoodHouse);
        }

        /// <summary>
        /// Level values must stay unique and consecutive, because CheckNextLevel finds the next
        /// step by Level + 1 and a gap would make it return false below the cap. For example, at
        /// level 4 the next cost is the Lv5 entry, 900 coins.
        /// </summary>
        protected override List<BuildingLevel> LoadLevel()
        {
            var levelList = new List<BuildingLevel>();

            var lv1 = new BuildingLevel
            {
                Coin = 50,
                Content = BuildingText.WoodHouseLv1,
                Level = 1
            };
            levelList.Add(lv1);

            var lv2 = new BuildingLevel
            {
                Coin = 200,
                Content = BuildingText.WoodHouseLv2,
                Level = 2
            };
            levelList.Add(lv2);

            var lv3 = new BuildingLevel
            {
                Coin = 400,
                Content = BuildingText.WoodHouseLv3,
                Level = 3
            };
            levelList.Add(lv3);

            var lv4 = new BuildingLevel
            {
                Coin = 700,
                Content = BuildingText.WoodHouseLv4,
                Level = 4
            };
            levelList.Add(lv4);

            var lv5 = new BuildingLevel
            {
                Coin = 900,
                Content = BuildingText.WoodHouseLv5,
                Level = 5
            };
            levelList.Add(lv5);

            var lv6 = new BuildingLevel
            {
                Coin = 1100,
                Content = BuildingText.WoodHouseLv6,
                Level = 6
            };
            levelList.Add(lv6);

            var lv7 = new BuildingLevel
            {
                Coin = 1300,
                Content = BuildingText.WoodHouseLv7,
                Level = 7
            };
            levelList.Add(lv7);

            var lv8 = new BuildingLevel
            {
                Coin = 1500,
                Content = BuildingText.WoodHouseLv8,
                Level = 8
            };
            levelList.Add(lv8);

            var lv9 = new BuildingLevel
            {
                Coin = 2000,
                Content = BuildingText.WoodHouseLv9,
                Level = 9
            };
            levelList.Add(lv9);

            return levelList;
        }

        protected override void OnInit()
        {
            Type = BuildingType.WoodHouse;
            IconPrefabPath = "WoodHouseIcon";
        }
    }
}
