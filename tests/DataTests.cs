/*
 * Walks every object reachable from the game's data and fails if a concrete block, area, buff or
 * effect class in the game's assembly is never reached. The walk is depth first over a stack. Game
 * objects expand into their components, and each component leads back to its game object. Each
 * serialized field value is followed, including the elements of lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Effect.SubEffect;
using Assets.Script.Effect.WoundEffect;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Main;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class DataTests : GameTest
    {
        /// <summary>
        /// From the stages that GameManager.Init loads, the blocks that the Dwarf's lists name, the
        /// buff folder and the battle's brick, following every asset the data points at, each
        /// block, enemy, event, area, buff and effect class of the game is met.
        /// </summary>
        [Fact]
        public void TheStagesAndBlockListsReachEveryContentClass()
        {
            // After Start, GameManager.Instance.Stages holds the stages used as the first roots.
            Start();
            // "1-1" is added as one more block ID beside the Dwarf's normal, rare and epic lists.
            var ids = Global.AllDwarfNormalBlockList.Concat(Global.AllDwarfRareBlockList).Concat(Global.AllDwarfEpicBlockList).Append("1-1");
            // Cast<object> gives the stages the same element type as the prefabs and loaded
            // assets, so all the roots can be concatenated.
            var roots = GameManager.Instance.Stages.Cast<object>().Concat(ids.Select(id => BlockHelper.GetBlockPrefabByID(id, PlayerClass.Dwarf)))
                .Concat(Resources.LoadAll(Global.BuffDir)).Append(Resources.Load("Prefab/Event/Brick"));
            var met = new HashSet<Type>();
            // Identity comparison expands each object only once. This ends the walk's cycles, such
            // as component to game object and back to the component.
            var seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
            var todo = new Stack<object>(roots);
            while (todo.Count > 0)
            {
                var item = todo.Pop();
                if (item == null || !seen.Add(item)) continue;
                // A GameObject's own type is not recorded; only the components on it and on its
                // children are pushed.
                if (item is GameObject go)
                {
                    foreach (var c in go.GetComponentsInChildren<Component>()) todo.Push(c);
                    continue;
                }
                // The runtime type is recorded, not the declared field type, so a subclass stored
                // in a base-typed field counts as met.
                met.Add(item.GetType());
                if (item is Component component) todo.Push(component.gameObject);
                foreach (var f in Serialized.Fields(item.GetType()))
                {
                    var value = f.GetValue(item);
                    // Strings are excluded because they are enumerable. Non-list values are
                    // followed only when the field's declared type is a reference type.
                    if (value is IEnumerable list && !(value is string)) foreach (var v in list) todo.Push(v);
                    else if (value != null && !f.FieldType.IsValueType && !(value is string)) todo.Push(value);
                }
            }
            var bases = new[] { typeof(BaseBlock), typeof(SingleAreaStorage), typeof(BuffBase), typeof(BaseEffect), typeof(BaseWoundEffect), typeof(BaseSubEffect) };
            // Any abstract-free subclass of the six bases that is missing from met is reported by
            // name in the failure message.
            var missing = typeof(BattleManager).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && bases.Any(b => b.IsAssignableFrom(t)) && !met.Contains(t)).Select(t => t.Name);
            Assert.Empty(missing);
            Assert.Empty(Engine.Errors);
        }
    }
}
