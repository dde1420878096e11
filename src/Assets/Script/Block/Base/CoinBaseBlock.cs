using Assets.Script.Common;
using Assets.Script.Data.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Script.Block.Base
{
    /// <summary>
    /// 金币块
    /// </summary>
    public abstract class CoinBaseBlock : BaseBlock
    {
        /// <summary>
        /// Default coin value by quality, plain or upgraded: Normal 1 or 2, Rare 4 or 6, Epic 10 or
        /// 15 (the same table MagentCoinEffectScript pays by); any other quality gives 0.
        /// Subclasses that pay their own amount override ActiveTest, ActiveBlock and
        /// GetBasicDescValue.
        /// </summary>
        protected int DefaultCoin
        {
            get
            {
                switch (Quality)
                {
                    case BlockQuality.Normal:
                        return CurrentUpgrade == 0 ? 1 : 2;
                    case BlockQuality.Rare:
                        return CurrentUpgrade == 0 ? 4 : 6;
                    case BlockQuality.Epic:
                        return CurrentUpgrade == 0 ? 10 : 15;
                    default:
                        return 0;
                }
            }
        }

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
        /// 金币块的初始化
        /// </summary>
        protected override void OnInit()
        {
            MainType = BlockType.Coin;
            // Coins link only with coins, and any coin can follow.
            LinkFitType = new BlockType[] { BlockType.Coin };
            LinkNextType = BlockType.Coin;
        }

        /// <summary>
        /// 金币块无储存数据初始化
        /// </summary>
        public override void InfoInit(int upgrade = 0)
        {
            MainType = BlockType.Coin;
            CurrentUpgrade = upgrade;
            UpgradeList = new List<UpgradeModel>();
            SetUpgrade();
        }

        /// <summary>
        /// One upgrade level above the plain coin.
        /// </summary>
        protected override void SetUpgrade()
        {
            UpgradeList.Add(new UpgradeModel() { UpgradeNum = 1 });
        }

        public override BlockActiveModel ActiveTest()
        {
            return new BlockActiveModel() { Coin = DefaultCoin };
        }

        public override BlockActiveModel ActiveBlock()
        {
            return new BlockActiveModel() { Coin = DefaultCoin };
        }

        /// <summary>
        /// 金币块的激活动作
        /// 飞向金币图标然后缩小
        /// </summary>
        public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
        {
            ShowObjectSprite.sortingOrder = 20;
            // The UI canvas must have a child named "coinstatus", the coin counter the icon flies
            // to.
            var coinstatus = UICanvas.transform.Find("coinstatus").transform;
            BackComponent.Hide(0.25f, 0);

            // As with potions, the midpoint is scaled at random so each coin bends differently.
            float randomx = UnityEngine.Random.Range(0.3f, 1.7f);
            float randomy = UnityEngine.Random.Range(0.9f, 1.1f);
            Vector3 controlpos = new Vector3((coinstatus.position.x + transform.position.x) / 2, (coinstatus.position.y + transform.position.y) / 2, 0);
            Vector3 controlpos0 = new Vector3(controlpos.x * randomx, controlpos.y * randomy, 0);

            // Start and end points are doubled because the spline uses the outer points only as
            // control points.
            Vector3[] path = new Vector3[]
            {
                transform.position,
                transform.position,
                controlpos0,
                coinstatus.position,
                coinstatus.position
            };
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
            // Delayed so the activation animation can finish before the object goes.
            GameObject.Destroy(gameObject, 3f);
        }

        #endregion

        #region 简易描述

        protected override int GetBasicDescValue()
        {
            return DefaultCoin;
        }

        /// <summary>
        /// 获取基础说明
        /// </summary>
        public override string GetBasicDesc()
        {
            int value = GetBasicDescValue();
            // A zero or negative value gives no basic text at all.
            if (value > 0)
            {
                return string.Format(Local.GetBlockText(BlockText.BasicCoinDesc), value);
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
