/*
 * Asset types for stage data: a list of stages, and for each stage a display name, a level, the
 * area components it runs through and two map-size values.
 */
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Common;
using UnityEngine;

namespace Assets.Script.Data.StorageScriptObject
{
    /// <summary>
    /// 关卡列表配置
    /// </summary>
    [CreateAssetMenu(menuName = "Block/Create game stage list")]
    public class StageListStorage : ScriptableObject
    {
        [Header("关卡列表")]
        [SerializeField]
        public List<StageStorage> Stages;
    }

    /// <summary>
    /// 关卡素材文件
    /// </summary>
    [CreateAssetMenu(menuName = "Block/Create game stage ")]
    public class StageStorage : ScriptableObject
    {
        /// <summary>
        /// 关卡名称 显示名称
        /// </summary>
        [Header("关卡名称(关卡唯一标识)")]
        public StageText StageName;                              

        /// <summary>
        /// 关卡等级
        /// </summary>
        [Header("关卡等级")]
        public int Level;

        /// <summary>
        /// 关卡列表
        /// </summary>

        [SerializeField]
        public List<SingleAreaStorage> Areas;            //关卡列表

        /// <summary>
        /// Both cut values are plain integers with no range checks in this class.
        /// </summary>
        [Header("地图尺寸相关")]
        public int xCut;
        public int yCut;
    }
}
