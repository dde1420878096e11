/*
 * Event block base that counts down once per ready step and removes itself when the count runs
 * out. OnInit marks the block as an Event block and sets NeedStepReady. It then attaches a
 * countdown label built from a prefab cached in Global.BlockSlotCount. RunOnReady decrements
 * Countdown and refreshes that label; at zero it calls WaitDestroy, plays the fade from
 * ActivedAnimation and destroys the object a second later. The activation methods return an empty
 * BlockActiveModel.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Script.Block.Base
{
    /// <summary>
    /// 事件块
    /// </summary>
    public abstract class EventBaseBlock : BaseBlock
    {
        /// <summary>
        /// 等待倒数文本
        /// </summary>
        private Text countText;

        /// <summary>
        /// 等待倒数预制件
        /// </summary>
        private GameObject countdownPrefab;

        /// <summary>
        /// 倒数多少步开始
        /// </summary>
        [SerializeField]
        private int countdown = 6;

        /// <summary>
        /// 事件类型
        /// </summary>
        public Assets.Script.Common.EventType Eventtype { get; protected set; }

        /// <summary>
        /// 倒数多少步开始
        /// </summary>
        public int Countdown
        {
            // Reads the serialized field, so the Inspector value (6 by default) is the starting
            // count.
            get { return countdown; }
            protected set { countdown = value; }
        }

        /// <summary>
        /// 事件自毁的处理器
        /// </summary>
        /// <param name="sender">触发者</param>
        public delegate void EventActionDelegate(EventBaseBlock sender);

        /// <summary>
        /// 事件自毁的事件
        /// </summary>
        public event EventActionDelegate OnEventSelfDestroy;

        /// <summary>
        /// 删除自身停止监听
        /// </summary>
        public override void DestorySelf()
        {
            // CallRemoveEvent runs first, then destruction is deferred 3 seconds, leaving the
            // object in the scene for that time.
            CallRemoveEvent();
            GameObject.Destroy(gameObject, 3f);
        }

        /// <summary>
        /// 准备阶段执行
        /// </summary>
        /// <param name="delay"></param>
        public override bool RunOnReady(ref float delay)
        {
            delay = 0;
            // delay is set to 0 before this check, so the caller receives 0 on every path.
            if (!NeedStepReady)
            {
                return false;
            }
            // With the default of 6, the label reads 5, 4, 3, 2, 1 and then 0 on the sixth ready
            // step, which is the step that triggers removal.
            Countdown--;
            countText.text = Countdown.ToString();

            // Uses <= rather than ==, so a count already at zero or below also ends the event on
            // the next step.
            if (Countdown <= 0)
            {
                // Returning true reports that the event finished this step; ActivedAnimation gets
                // nulls because this override uses neither argument.
                WaitDestroy();
                ActivedAnimation(null, null);
                GameObject.Destroy(gameObject, 1f);
                return true;
            }

            return false;
        }

        #region show;active

        /// <summary>
        /// 块显示动画
        /// </summary>
        /// <param name="delay"></param>
        /// <returns></returns>
        public override float Show(float delay)
        {
            // Alpha is zeroed while keeping the sprite's RGB, and the tween below restores only
            // alpha, so a tinted sprite keeps its tint.
            ShowObjectSprite.color = new Color(
                ShowObjectSprite.color.r,
                ShowObjectSprite.color.g,
                ShowObjectSprite.color.b, 0);
            LeanTween.value(gameObject,
                   0, 1f,
                   Global.defaultShowTime)
                   .setOnUpdate((val) =>
                   {
                       ShowObjectSprite.color = new Color(
                           ShowObjectSprite.color.r,
                           ShowObjectSprite.color.g,
                           ShowObjectSprite.color.b, val);
                   })
                   .setDelay(delay);
            // A zero-duration scale snaps the block to half size before the delayed grow to full
            // BattleBlockScale.
            LeanTween.scale(gameObject,
                     new Vector2(Global.BattleBlockScale / 2, Global.BattleBlockScale / 2),
                     0);
            // setOnStart fires when the delayed tween begins, so the show sound lines up with the
            // grow rather than with this call.
            LeanTween.scale(gameObject,
                     new Vector2(Global.BattleBlockScale, Global.BattleBlockScale),
                     Global.defaultShowTime).setDelay(delay).setOnStart(() =>
                     {
                         PlayShowSound();
                     });

            BackComponent.Show(Global.defaultShowTime, delay);

            // For a delay of 0.5 this returns 0.5 plus Global.defaultShowTime, the moment this
            // block's show finishes.
            return delay + Global.defaultShowTime;
        }

        /// <summary>
        /// 块激活动画
        /// </summary>
        public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
        {
            // Fades from opaque to transparent white over 0.25 seconds, so any tint is replaced by
            // white during the fade.
            LeanTween.value(gameObject, new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), 0.25f).setOnUpdate((Color val) =>
            {
                ShowObjectSprite.color = val;
            });
            BackComponent.Hide(0.25f, 0);
            // The label exists only if OnInit built it, hence the check before shrinking it.
            if (countText != null)
            {
                LeanTween.scale(countText.gameObject, Vector3.zero, 0.25f);
            }
        }

        #endregion

        #region 基类实现

        protected override void OnInit()
        {
            MainType = BlockType.Event;
            LinkFitType = new BlockType[] { BlockType.Event };
            LinkNextType = BlockType.None;
            // NeedStepReady set here both enables the countdown in RunOnReady and makes the label
            // below get built.
            NeedStepReady = true;
            //load倒数对象
            if (Global.BlockSlotCount == null)
            {
                // The prefab is loaded only while the shared global is null, so later event blocks
                // reuse it.
                Global.BlockSlotCount = Resources.Load("Prefab/Block/blockSlotCount") as GameObject;
            }
            if (NeedStepReady)
            {
                var countdownObj = GameObject.Instantiate<GameObject>(Global.BlockSlotCount);
                countdownObj.transform.SetParent(transform);
                countdownObj.transform.localPosition = Vector3.zero;
                // The label is centred on the block at 0.01 of its prefab scale; the two-argument
                // Vector3 gives z 0.
                countdownObj.transform.localScale = new Vector3(0.01f, 0.01f);
                countText = countdownObj.transform.GetComponentInChildren<Text>();
                countText.text = Countdown.ToString();
            }
        }

        /// <summary>
        /// 栓提功能信息初始化
        /// </summary>
        /// <param name="upgrade"></param>
        public override void InfoInit(int upgrade = 0)
        {
            MainType = BlockType.Event;
            CurrentUpgrade = upgrade;
            // SetUpgrade overrides add to UpgradeList, so the list must exist first; replacing it
            // also drops tiers from an earlier call.
            UpgradeList = new List<UpgradeModel>();
            SetUpgrade();
        }

        /// <summary>
        /// 激活测试块
        /// </summary>
        /// <returns></returns>
        public override BlockActiveModel ActiveTest()
        {
            return new BlockActiveModel();
        }

        /// <summary>
        /// 激活块
        /// </summary>
        /// <returns></returns>
        public override BlockActiveModel ActiveBlock()
        {
            return new BlockActiveModel();
        }

        #endregion

        #region 简易描述

        public override string GetBasicDesc()
        {
            return string.Empty;
        }

        protected override int GetBasicDescValue()
        {
            return 0;
        }

        #endregion

    }
}
