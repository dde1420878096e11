/*
 * Pairs two 2D vectors, Position and BattlePos, both set by the constructor and writable
 * afterwards.
 */
using UnityEngine;

namespace Assets.Script.Data.Model
{
    public class BattlePosModel
    {
        public BattlePosModel(Vector2 position, Vector2 battlePos)
        {
            Position = position;
            BattlePos = battlePos;
        }

        public Vector2 Position { get; set; }
        public Vector2 BattlePos { get; set; }
    }
}
