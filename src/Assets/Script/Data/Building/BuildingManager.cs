/*
 * Builds the player's building list from the levels saved in UserInfoModel. Each of the five
 * buildings is created and initialised with its stored level, or 0 when the dictionary has no
 * entry for its type. They are appended in a fixed order: WoodHouse, Bonfire, Blacksmith,
 * WishFountion, TrainingDummy. The result can be passed to CheckEnable, which finds prerequisites
 * by type, so every entry has Type set by Init.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Script.Data.Building
{
    public static class BuildingManager
    {

        public static List<BuildingBase> LoadAllBuilding(UserInfoModel user)
        {
            var result = new List<BuildingBase>();

            var wood = new WoodHouse();
            int woodLv = 0;

            // ContainsKey guards the indexer, which throws on a missing key. A building never
            // saved starts at level 0, so a new profile yields all five at level 0.
            if (user.BuildingList.ContainsKey(BuildingType.WoodHouse))
            {
                woodLv = user.BuildingList[BuildingType.WoodHouse];
            }
            wood.Init(woodLv);
            result.Add(wood);

            var fire = new Bonfire();
            int fireLv = 0;

            if (user.BuildingList.ContainsKey(BuildingType.Bonfire))
            {
                fireLv = user.BuildingList[BuildingType.Bonfire];
            }
            fire.Init(fireLv);
            result.Add(fire);

            var hammer = new Blacksmith();
            int hammerLv = 0;

            if (user.BuildingList.ContainsKey(BuildingType.Blacksmith))
            {
                hammerLv = user.BuildingList[BuildingType.Blacksmith];
            }
            hammer.Init(hammerLv);
            result.Add(hammer);

            var wishFoution = new WishFountion();
            int wishFoutionLv = 0;

            if (user.BuildingList.ContainsKey(BuildingType.WishFountion))
            {
                wishFoutionLv = user.BuildingList[BuildingType.WishFountion];
            }
            wishFoution.Init(wishFoutionLv);
            result.Add(wishFoution);

            var traingDummy = new TrainingDummy();
            int traingDummyLv = 0;

            if (user.BuildingList.ContainsKey(BuildingType.TrainingDummy))
            {
                traingDummyLv = user.BuildingList[BuildingType.TrainingDummy];
            }
            traingDummy.Init(traingDummyLv);
            result.Add(traingDummy);

            return result;
        }
    }
}
