/*
 * Potion block base: it appears with a fade and grow, and on activation flies along a randomized
 * curve into the HP icon on the UI canvas while shrinking. OnInit and InfoInit mark it as a Potion
 * block linking to Potion blocks, and InfoInit rebuilds the upgrade list before SetUpgrade fills
 * it. DestorySelf removes events and destroys the object after 3 seconds. GetBasicDesc formats
 * GetBasicDescValue only when it is positive.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Script.Block.Base
{
    /// <summary>
    /// 药剂块
    /// </summary>
    public abstract class PotionBaseBlock : BaseBlock
    {
        /// <summary>
        /// 显示动画
        /// </summary>
        /// <param name="delay"></param>
        /// <returns></returns>
        public override float Show(float delay)
        {
            ShowObjectSprite.color = new Color(1, 1, 1, 0);
            LeanTween.value(gameObject, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), Global.defaultShowTime).setOnUpdate((val) =>
            {
                ShowObjectSprite.color = val;
            }).setDelay(delay);
            LeanTween.scale(gameObject,
                     new Vector2(Global.BattleBlockScale / 2, Global.BattleBlockScale / 2),
                     0);
            LeanTween.scale(gameObject,
                     new Vector2(Global.BattleBlockScale, Global.BattleBlockScale),
                     Global.defaultShowTime).setDelay(delay).setOnStart(() =>
                     {
                         PlayShowSound();
                     });
            BackComponent.Show(Global.defaultShowTime, delay);
            return delay + Global.defaultShowTime;
        }

        #region 基类实现

        /// <summary>
        /// 药草块的初始化
        /// </summary>
        protected override void OnInit()
        {
            MainType = BlockType.Potion;
            LinkFitType = new BlockType[] { BlockType.Potion };
            LinkNextType = BlockType.Potion;
        }

        /// <summary>
        /// 药草块无储存数据初始化
        /// </summary>
        /// <param name="upgrade"></param>
        public override void InfoInit(int upgrade = 0)
        {
            MainType = BlockType.Potion;
            CurrentUpgrade = upgrade;
            UpgradeList = new List<UpgradeModel>();
            SetUpgrade();
        }

        /// <summary>
        /// 药剂块的激活动作
        /// 飞向血量图标然后缩小
        /// </summary>
        public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
        {
            ShowObjectSprite.sortingOrder = 20;
            // UICanvas must contain the status/hp/hplogo path; Transform.Find returns null for a
            // missing child, so the next Find in the chain would throw.
            var hpCanvas = UICanvas.transform.Find("status").transform
                .Find("hp").transform.Find("hplogo").transform;
            BackComponent.Hide(0.25f, 0);

            // The control point is the midpoint scaled by 0.3 to 1.7 on x and 0.9 to 1.1 on y.
            // With the block at (0,0) and the icon at (4,6), the midpoint is (2,3), and randomx
            // 1.5 puts the control point at x 3.
            float randomx = UnityEngine.Random.Range(0.3f, 1.7f);
            float randomy = UnityEngine.Random.Range(0.9f, 1.1f);

            Vector3 controlpos = new Vector3((hpCanvas.position.x + transform.position.x) / 2, (hpCanvas.position.y + transform.position.y) / 2, 0);
            Vector3 controlpos0 = new Vector3(controlpos.x * randomx, controlpos.y * randomy, 0);

            // The end points are repeated because LeanTween splines treat the first and last
            // points as control points, so the curve runs from the block to the icon.
            Vector3[] path = new Vector3[]
            {
                transform.position,
                transform.position,
                controlpos0,
                hpCanvas.position,
                hpCanvas.position
            };

            // The move and the shrink to 0.1 scale both take 0.5 seconds, so the sprite reaches
            // the icon at its smallest.
            LeanTween.moveSpline(ShowObjectSprite.gameObject, path, 0.5f).setEase(LeanTweenType.easeInQuad);
            LeanTween.scale(ShowObjectSprite.gameObject, new Vector2(0.1f, 0.1f), 0.5f);
            PlayActiveSound();
            blockStatus.HideBuff();
        }

        /// <summary>
        /// 删除自身
        /// </summary>
        public override void DestorySelf()
        {
            CallRemoveEvent();
            GameObject.Destroy(gameObject, 3f);
        }

        #endregion

        #region 简易描述

        /// <summary>
        /// 获取基础说明
        /// </summary>
        /// <returns></returns>
        public override string GetBasicDesc()
        {
            int value = GetBasicDescValue();
            // A zero or negative value yields an empty string rather than a description showing 0.
            if (value > 0)
            {
                return string.Format(Local.GetBlockText(BlockText.BasicPotionDesc), value);
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion

    }
}
