/*
 * Player-side block that animates the character: appearing, moving between cells, lunging to
 * attack and dying. OnInit marks the block as Player, attaches a shadow from Global.BlockShadow,
 * and sets the tombstone transparent and raised. Move and the ReadyAttack/FinishAttack coroutine
 * pair lift the sprite, BackComponent and shadow above other blocks while they animate, then
 * restore their sorting orders. PlayerDead and DestorySelf dissolve the sprite by tweening a
 * shader property on the block's own material. The activation and description methods return empty
 * values.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Script.Block.Base
{
    /// <summary>
    /// 远征者块的基类
    /// </summary>
    public abstract class PlayerBaseBlock : BaseBlock
    {
        /// <summary>
        /// 攻击特效
        /// </summary>
        [SerializeField]
        private BaseEffect mainAttackEffect;

        /// <summary>
        /// 攻击第二个特效
        /// </summary>
        [SerializeField]
        private BaseEffect secondAttackEffect;

        /// <summary>
        /// 墓碑
        /// </summary>
        [SerializeField]
        private SpriteRenderer tombStone;

        /// <summary>
        /// 脚步声
        /// </summary>
        [SerializeField]
        private AudioClip stepClip;

        /// <summary>
        /// 墓碑声
        /// </summary>
        [SerializeField]
        private AudioClip tombstoneClip;

        /// <summary>
        /// 死亡血迹渲染
        /// </summary>
        [SerializeField]
        private GameObject DeadBlood;

        private static System.Action emptyAction;

        /// <summary>
        /// 主攻击特效
        /// </summary>
        public BaseEffect MainAttackEffect
        {
            get { return mainAttackEffect; }
        }

        /// <summary>
        /// 第二个攻击特效
        /// </summary>
        public BaseEffect SecondAttackEffect
        {
            get { return secondAttackEffect; }
        }

        /// <summary>
        /// 块阴影渲染组件
        /// </summary>
        protected SpriteRenderer ShadowSprite { get; set; }

        /// <summary>
        /// 显示对象的材质
        /// </summary>
        protected Material ShowObjectMaterial { get; set; }

        /// <summary>
        /// 显示对象材质，销毁时数值
        /// </summary>
        protected int SpriteDestroyValue = Shader.PropertyToID("_Destroyer_Value_1");

        /// <summary>
        /// 计算中的块初始化
        /// </summary>
        protected override void OnInit()
        {
            MainType = BlockType.Player;
            // LinkFitType holds one element with the enum's default value, and LinkNextType is
            // Everything, unlike event and potion blocks.
            LinkFitType = new BlockType[1];
            LinkNextType = BlockType.Everything;
            // Global.BlockShadow must already hold a prefab here; nothing in this method loads it.
            var shadow = GameObject.Instantiate<GameObject>(Global.BlockShadow);
            shadow.transform.SetParent(transform);
            shadow.transform.localPosition = Vector3.zero;
            shadow.transform.localScale = Vector3.one;
            ShadowSprite = shadow.GetComponent<SpriteRenderer>();
            // Renderer.material gives this renderer its own material instance, so the dissolve
            // value set later affects only this block.
            ShowObjectMaterial = ShowObject.GetComponent<Renderer>().material;
            // The tombstone starts transparent and snapped to local y 1; PlayerDead fades it in
            // and drops it to 0.
            tombStone.color = new Color(1, 1, 1, 0);
            LeanTween.moveLocalY(tombStone.gameObject, 1, 0);
        }

        /// <summary>
        /// 计算中的块无类型信息初始化
        /// </summary>
        /// <param name="upgrade"></param>
        public override void InfoInit(int upgrade = 0)
        {
            MainType = BlockType.Player;
            CurrentUpgrade = upgrade;
        }

        /// <summary>
        /// 块显示动画
        /// </summary>
        /// <param name="delay"></param>
        /// <returns></returns>
        public override float Show(float delay)
        {
            // The fade uses pure white endpoints, so the sprite ends opaque white whatever its
            // earlier color.
            ShowObjectSprite.color = new Color(1, 1, 1, 0);
            LeanTween.value(gameObject, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), Global.defaultShowTime).setOnUpdate((val) =>
            {
                ShowObjectSprite.color = val;
            }).setDelay(delay);
            // The block snaps to half size, then grows after delay; the return value is delay plus
            // Global.defaultShowTime.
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

        /// <summary>
        /// 远征者删除自身的效果
        /// </summary>
        public override void DestorySelf()
        {
            // Dissolves the sprite by driving the shader value from 0 to 1 over 0.5 seconds; the
            // GameObject itself is left in place here.
            LeanTween.value(gameObject, 0, 1, 0.5f).setOnUpdate((val) =>
            {
                ShowObjectMaterial.SetFloat(SpriteDestroyValue, val);
            }).setOnComplete(() =>
            {
            });
        }

        /// <summary>
        /// 玩家死亡的效果
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerator PlayerDead()
        {
            // After 0.1 seconds, the dissolve and the tombstone fade both run over 1 second from
            // the same tweened value.
            LeanTween.value(gameObject, 0, 1, 1).setOnUpdate((val =>
            {
                ShowObjectMaterial.SetFloat(SpriteDestroyValue, val);
                tombStone.color = new Color(1, 1, 1, val);
            })).setOnComplete(() =>
            {
            }).setDelay(0.1f);
            // The tombstone falls from local y 1 to 0 with a bounce ease; each update issues a
            // zero-duration move to the current value.
            LeanTween.value(gameObject, 1, 0, 1).setOnUpdate((val =>
            {
                LeanTween.moveLocalY(tombStone.gameObject, val, 0);
            })).setOnComplete(() =>
            {
            }).setEaseOutBounce().setDelay(0.1f);
            // The tombstone sound plays 0.8 seconds in, while the drop is still bouncing; the
            // coroutine ends after 2.8 seconds in all, past both tweens.
            yield return new WaitForSeconds(0.8f);
            AudioHelper.PlayOneShot(Audio, tombstoneClip, 1f);
            yield return new WaitForSeconds(2f);
        }

        /// <summary>
        /// 自己移动
        /// </summary>
        /// <param name="block"></param>
        /// <param name="speed"></param>
        public virtual void Move(BaseBlock block, float speed)
        {
            // Raised orders draw the sprite and shadow above neighbouring blocks during the hop;
            // the completion callback below puts them back.
            ShowObjectSprite.sortingOrder = 100;
            BackComponent.ReadyMove();
            ShadowSprite.sortingOrder = 70;
            AudioHelper.PlayOneShot(Audio, stepClip, 1f);
            // The sprite and BackComponent arc up 1 and left 0.5 over the first half of speed,
            // then return to 0 over the second half via setDelay. With speed 0.4, the peak is at
            // 0.2 s and the landing at 0.4 s, when the world move ends.
            LeanTween.moveLocalY(ShowObjectSprite.gameObject, 1f, speed / 2).setEaseOutCirc();
            LeanTween.moveLocalX(ShowObjectSprite.gameObject, -0.5f, speed / 2).setEaseOutCirc();
            LeanTween.moveLocalY(BackComponent.gameObject, 1f, speed / 2).setEaseOutCirc();
            LeanTween.moveLocalX(BackComponent.gameObject, -0.5f, speed / 2).setEaseOutCirc();

            LeanTween.moveLocalY(ShowObjectSprite.gameObject, 0f, speed / 2).setDelay(speed / 2);
            LeanTween.moveLocalX(ShowObjectSprite.gameObject, 0f, speed / 2).setDelay(speed / 2);
            LeanTween.moveLocalY(BackComponent.gameObject, 0f, speed / 2).setDelay(speed / 2);
            LeanTween.moveLocalX(BackComponent.gameObject, 0f, speed / 2).setDelay(speed / 2);
            // The whole object travels to the target block's world position over the full speed;
            // only on completion are the sprite (ShowObjectOrder), BackComponent and shadow (-2)
            // restored.
            LeanTween.move(
                gameObject,
                 block.transform.position,
                 speed).setOnComplete(() =>
                 {
                     ShowObjectSprite.sortingOrder = ShowObjectOrder;
                     BackComponent.FinishMove();
                     ShadowSprite.sortingOrder = -2;
                 });
        }

        /// <summary>
        /// 走向块
        /// </summary>
        /// <param name="target"></param>
        public virtual IEnumerator ReadyAttack(BaseBlock target)
        {
            // The sorting orders stay raised when this coroutine ends; FinishAttack restores them,
            // so the two must run as a pair.
            ShowObjectSprite.sortingOrder = 100;
            BackComponent.ReadyMove();
            ShadowSprite.sortingOrder = 70;
            // Offsets default to +1 and flip to -1 when the target has the larger BattlePos
            // coordinate; a target with larger x and equal y gives a lunge of (-0.25, 0.5) in
            // local space.
            int x = 1, y = 1;
            if (target.BattlePos.x > BattlePos.x)
            {
                x = -1;
            }
            if (target.BattlePos.y > BattlePos.y)
            {
                y = -1;
            }
            LeanTween.moveLocalY(ShowObjectSprite.gameObject, 0.5f * y, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
            LeanTween.moveLocalX(ShowObjectSprite.gameObject, 0.25f * x, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
            LeanTween.moveLocalY(BackComponent.gameObject, 0.5f * y, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
            LeanTween.moveLocalX(BackComponent.gameObject, 0.25f * x, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
            // Waits the full PlayerMoveSpeed although the lunge tweens take only half of it, so
            // the caller resumes after the pose has settled.
            yield return new WaitForSeconds(Global.PlayerMoveSpeed);

            yield break;
        }

        /// <summary>
        /// 攻击完成返回
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerator FinishAttack()
        {
            // Brings the sprite and BackComponent back to their rest offset in a quarter of
            // PlayerMoveSpeed, waits for that, then restores the sorting orders.
            LeanTween.moveLocalY(ShowObjectSprite.gameObject, 0f, Global.PlayerMoveSpeed / 4);
            LeanTween.moveLocalX(ShowObjectSprite.gameObject, 0f, Global.PlayerMoveSpeed / 4);
            LeanTween.moveLocalY(BackComponent.gameObject, 0f, Global.PlayerMoveSpeed / 4);
            LeanTween.moveLocalX(BackComponent.gameObject, 0f, Global.PlayerMoveSpeed / 4);
            yield return new WaitForSeconds(Global.PlayerMoveSpeed / 4);
            ShowObjectSprite.sortingOrder = ShowObjectOrder;
            BackComponent.FinishMove();
            ShadowSprite.sortingOrder = -2;
            yield break;
        }

        #region 激活功能

        /// <summary>
        /// 准备移动，阴影置于上层
        /// </summary>
        public override void ReadyMove()
        {
            base.ReadyMove();
            // Shadow order 70 while moving and -2 at rest are the same values Move and the attack
            // coroutines use.
            ShadowSprite.sortingOrder = 70;
        }

        /// <summary>
        /// 完成移动，阴影恢复层级
        /// </summary>
        public override void FinishMove()
        {
            base.FinishMove();
            ShadowSprite.sortingOrder = -2;
        }

        /// <summary>
        /// 激活方块
        /// </summary>
        /// <returns></returns>
        public override BlockActiveModel ActiveBlock()
        {
            // Player blocks activate into an empty model and have no description, basic value or
            // upgrade tiers.
            return new BlockActiveModel();
        }

        /// <summary>
        /// 激活测试块功能
        /// </summary>
        /// <returns></returns>
        public override BlockActiveModel ActiveTest()
        {
            return new BlockActiveModel();
        }

        #endregion

        #region 需要的描述

        /// <summary>
        /// 获取需求描述
        /// </summary>
        /// <returns></returns>
        public override string GetDesc()
        {
            return string.Empty;
        }

        /// <summary>
        /// 设置全部块的属性增强信息
        /// </summary>
        protected override void SetUpgrade()
        {
        }

        /// <summary>
        /// 获取基础说明
        /// </summary>
        /// <returns></returns>
        public override string GetBasicDesc()
        {
            return string.Empty;
        }

        /// <summary>
        /// 获取基础说明数值
        /// </summary>
        /// <returns></returns>
        protected override int GetBasicDescValue()
        {
            return 0;
        }

        #endregion

    }
}
