/*
 * Defines the bonfire building, which is always available and has six upgrade levels whose costs
 * rise from 50 to 1500 coins. Its Type and icon path are set when BuildingBase.Init calls OnInit.
 * Its level table is built on first access to LevelList and then cached.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Script.Data.Building
{
    public class Bonfire : BuildingBase
    {
        /// <summary>
        /// Returns true whatever the list holds, so the bonfire needs no other building and the
        /// list is not read.
        /// </summary>
        public override bool CheckEnable(List<BuildingBase> buildingList)
        {
            return true;
        }
        public override string GetName()
        {
            return Local.GetBuildingText(BuildingText.Bonfire);
        }
        /// <summary>
        /// The highest Level here, 6, is what CheckMaxLevel treats as the cap, so adding an entry
        /// raises it. For example, a level 2 bonfire upgrades for the Lv3 cost of 500 coins.
        /// </summary>
        protected override List<BuildingLevel> LoadLevel()
        {
            var levelList = new List<BuildingLevel>();

            var lv1 = new BuildingLevel
            {
                Coin = 50,
                Content = BuildingText.BonfireLv1,
                Level = 1
            };
            levelList.Add(lv1);

            var lv2 = new BuildingLevel
            {
                Coin = 200,
                Content = BuildingText.BonfireLv2,
                Level = 2
            };
            levelList.Add(lv2);

            var lv3 = new BuildingLevel
            {
                Coin = 500,
                Content = BuildingText.BonfireLv3,
                Level = 3
            };
            levelList.Add(lv3);

            var lv4 = new BuildingLevel
            {
                Coin = 1000,
                Content = BuildingText.BonfireLv4,
                Level = 4
            };
            levelList.Add(lv4);

            var lv5 = new BuildingLevel
            {
                Coin = 1200,
                Content = BuildingText.BonfireLv5,
                Level = 5
            };
            levelList.Add(lv5);

            var lv6 = new BuildingLevel
            {
                Coin = 1500,
                Content = BuildingText.BonfireLv6,
                Level = 6
            };
            levelList.Add(lv6);




            return levelList;
        }

        protected override void OnInit()
        {
            Type = BuildingType.Bonfire;
            IconPrefabPath = "BonfireIcon";
        }
    }

}
