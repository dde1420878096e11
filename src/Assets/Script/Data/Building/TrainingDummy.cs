/*
 * Defines the training dummy, unlocked only after the blacksmith reaches level 2, with five
 * upgrade levels costing 200 to 1800 coins. Since the blacksmith itself needs the wood house at
 * level 1, the dummy sits at the end of a two-step unlock chain. BuildingBase calls OnInit during
 * Init and calls LoadLevel when LevelList is first read.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Script.Data.Building
{
    public class TrainingDummy : BuildingBase
    {
        /// <summary>
        /// Looks up the blacksmith by Type, so it must already be initialised. Blacksmith level 1
        /// or a missing blacksmith gives false; level 2 or more gives true.
        /// </summary>
        public override bool CheckEnable(List<BuildingBase> buildingList)
        {
            var hammer = buildingList.Find((t) => t.Type == BuildingType.Blacksmith);
            if (hammer == null)
            {
                return false;
            }
            if (hammer.Level >= 2)
            {
                return true;
            }

            return false;
        }
        public override string GetName()
        {
            return Local.GetBuildingText(BuildingText.TrainingDummy);
        }
        /// <summary>
        /// The cap CheckMaxLevel finds here is 5. A level 0 dummy's first upgrade costs 200 coins.
        /// </summary>
        protected override List<BuildingLevel> LoadLevel()
        {
            var levelList = new List<BuildingLevel>();

            var lv1 = new BuildingLevel
            {
                Coin = 200,
                Content = BuildingText.TrainingDummyLv1,
                Level = 1
            };
            levelList.Add(lv1);

            var lv2 = new BuildingLevel
            {
                Coin = 500,
                Content = BuildingText.TrainingDummyLv2,
                Level = 2
            };
            levelList.Add(lv2);

            var lv3 = new BuildingLevel
            {
                Coin = 800,
                Content = BuildingText.TrainingDummyLv3,
                Level = 3
            };
            levelList.Add(lv3);

            var lv4 = new BuildingLevel
            {
                Coin = 1200,
                Content = BuildingText.TrainingDummyLv4,
                Level = 4
            };
            levelList.Add(lv4);

            var lv5 = new BuildingLevel
            {
                Coin = 1800,
                Content = BuildingText.TrainingDummyLv5,
                Level = 5
            };
            levelList.Add(lv5);

            return levelList;
        }

        protected override void OnInit()
        {
            Type = BuildingType.TrainingDummy;
            IconPrefabPath = "TrainingDummy";
        }
    }
}
