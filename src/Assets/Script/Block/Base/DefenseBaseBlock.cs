using Assets.Script.Common;
using Assets.Script.Data.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Script.Block.Base
{
    /// <summary>
    /// 护盾块
    /// </summary>
    public abstract class DefenseBaseBlock : BaseBlock
    {
        /// <summary>
        /// 显示动画
        /// </summary>
        public override float Show(float delay)
        {
            // Same entrance as the other blocks: the icon fades in after delay while the block
            // grows from half to full size.
            ShowObjectSprite.color = new Color(1, 1, 1, 0);
            LeanTween.value(gameObject, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), Global.defaultShowTime).setOnUpdate((Color val) =>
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
        /// 护盾块的初始化
        /// </summary>
        protected override void OnInit()
        {
            MainType = BlockType.Defense;
            // Shields link only with shields, and any shield can follow.
            LinkFitType = new BlockType[] { BlockType.Defense };
            LinkNextType = BlockType.Defense;
        }

        /// <summary>
        /// 护盾块无储存数据初始化
        /// </summary>
        public override void InfoInit(int upgrade = 0)
        {
            MainType = BlockType.Defense;
            CurrentUpgrade = upgrade;
            UpgradeList = new List<UpgradeModel>();
            SetUpgrade();
        }

        /// <summary>
        /// 护盾块的激活动作
        /// 放大并淡出
        /// </summary>
        public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
        {
            // The icon swells and fades in place over 0.5 s, above its neighbours.
            ShowObjectSprite.sortingOrder = 20;
            BackComponent.Hide(0.25f, 0);
            LeanTween.scale(ShowObjectSprite.gameObject, new Vector2(1.2f, 1.2f), 0.5f);
            ShowObjectSprite.Hide(0.5f, 0, 0);
            PlayActiveSound();
            blockStatus.HideBuff();
        }

        /// <summary>
        /// 删除自身
        /// </summary>
        public override void DestorySelf()
        {
            CallRemoveEvent();
            // Delayed so the activation animation can finish before the object goes.
            GameObject.Destroy(gameObject, 3f);
        }

        #endregion

        #region 简易描述

        /// <summary>
        /// 获取基础说明
        /// </summary>
        public override string GetBasicDesc()
        {
            int value = GetBasicDescValue();
            // A zero or negative value gives no basic text at all.
            if (value > 0)
            {
                return string.Format(Local.GetBlockText(BlockText.BasicDefenseDesc), value);
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
