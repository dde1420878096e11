/*
 * Serializable pair of an enemy block and an integer rate, so Unity can store both as fields.
 */
using System;
using Assets.Script.Block.Base;

namespace Assets.Script.Data.Model
{
    [Serializable]
    public class EnemyOption
    {
        public EnemyBaseBlock Enemy;
        public int Rate;
    }
}
