/*
 * One row of a building's upgrade table: the target level, its coin price and its text key.
 */
using Assets.Script.Common;
using UnityEngine;

namespace Assets.Script.Data.Building
{
    public class BuildingLevel
    {
        public int Level { get; set; }
        public int Coin { get; set; }
        public BuildingText Content { get; set; }
    }

}
