/*
 * Defines the shared shape of a level-up effect and the record it leaves in a list. Each effect
 * object holds a template LevelEffectParam. Run looks up the list by effect name. It then either
 * lets the subclass build and append a new record, or fold the template into the existing one. A
 * record keeps four tag values and formats them into a localized description, and ReloadEffect
 * lets a subclass apply a stored record again.
 */
using Assets.Script.Common;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.Script.PlayerLevelEffect
{
    [Serializable]
    public abstract class BaseLevelEffect
    {
        /// <summary>
        /// Base defaults are set first and Init runs last, so any range or flag a subclass sets in
        /// Init overrides them. Param is built before Init, using the concrete type name and the
        /// subclass's GetDesc result.
        /// </summary>
        public BaseLevelEffect()
        {
            this.ShowLevelRange = new Vector2Int(1, 10);
            this.OnlyOnce = false;
            this.Tag1Range = new Vector2Int(0, 1);
            this.Param = new LevelEffectParam(this.GetType().Name, this.GetDesc());
            this.Init();
        }
        public Vector2Int ShowLevelRange { get; set; }
        public bool OnlyOnce { get; set; }
        public Vector2Int Tag1Range { get; set; }
        [SerializeField]
        public LevelEffectParam Param { get; set; }

        protected abstract void Init();
        protected abstract LevelEffectParam FirstRunEffect(BattleManager battleManager, GameManager gameManager);
        protected abstract void AddSameEffect(LevelEffectParam found, BattleManager battleManager, GameManager gameManager);
        public abstract void ReloadEffect(LevelEffectParam record, BattleManager battleManager, GameManager gameManager);
        protected abstract PlayerLevelEffectText GetDesc();
        public abstract void GenerateTemplate(BattleManager battleManager, GameManager gameManager);
        /// <summary>
        /// Records are matched by EffectName, which is the concrete type name, so this method adds
        /// at most one record per effect type. The first call appends a new record; later calls
        /// change the found record in place and add nothing.
        /// </summary>
        public void Run(List<LevelEffectParam> list, BattleManager battleManager, GameManager gameManager,PlayerClass playerClass)
        {
            var found = list.Find(t => t.EffectName == this.Param.EffectName);
            if (found == null)
            {
                var first = FirstRunEffect(battleManager, gameManager);
                list.Add(first);
            }
            else
            {
                AddSameEffect(found, battleManager, gameManager);
            }
        }
        
    }
    /// <summary>
    /// Serializable record of one effect: its name, description key and four tag values, all
    /// starting at zero.
    /// </summary>
    [Serializable]
    public class LevelEffectParam
    {
        public LevelEffectParam(string _effectName, PlayerLevelEffectText desc)
        {
            this.effectName = _effectName;
            effectDesc = desc;
            this.Tag1 = 0;
            this.Tag2 = 0;
            this.Tag3 = 0f;
            this.Tag4 = 0f;
        }
        [SerializeField]
        private string effectName;
        public string EffectName
        {
            get
            {
                return effectName;
            }
        }
        [SerializeField]
        private PlayerLevelEffectText effectDesc;
        [SerializeField]
        private int tag1;
        public int Tag1
        {
            get
            {
                return tag1;
            }
            set
            {
                tag1 = value;
            }
        }
        [SerializeField]
        private int tag2;
        public int Tag2
        {
            get
            {
                return tag2;
            }
            set
            {
                tag2 = value;
            }
        }
        [SerializeField]
        private float tag3;
        public float Tag3
        {
            get
            {
                return tag3;
            }
            set
            {
                tag3 = value;
            }
        }
        [SerializeField]
        private float tag4;
        public float Tag4
        {
            get
            {
                return tag4;
            }
            set
            {
                tag4 = value;
            }
        }
        /// <summary>
        /// The localized template receives Tag1, Tag2, Tag3 and Tag4 as format arguments 0 to 3.
        /// For a record with Tag1 of 7 and a template containing {0}, the 7 appears at that spot.
        /// </summary>
        public string GetDesc()
        {
            return string.Format(Local.GetPlayerLevelEffectText(this.effectDesc), Tag1,Tag2,Tag3,Tag4);
        }
    }
}
