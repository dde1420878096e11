/*
 * Serializable pair of an event block and its BlockQuality, stored as public fields that Unity can
 * serialize.
 */
using System;
using Assets.Script.Block.Base;
using Assets.Script.Common;

namespace Assets.Script.Data.Model
{
    [Serializable]
    public class EventOption
    {
        public EventBaseBlock EventPrefab;
        public BlockQuality EventQuality;
    }
}
