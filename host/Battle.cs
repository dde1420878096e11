// The host's BattleScene: one object with BattleManager and the eight sibling managers it gets with
// GetComponent, BattleResultManager as its Result prefab, and the prefabs and parts the managers use.
using UnityEngine;
using static Host.Scenes;

namespace Host
{
    public static class Battle
    {
        public static void Build()
        {
        }
    }
}
