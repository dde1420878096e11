/*
 * Configures attack blocks. OnInit and InfoInit set the block type and link rules, and InfoInit
 * also rebuilds the upgrade list. Show animates the block in, ActivedAnimation plays the effect
 * when the block is used, and DestorySelf raises the remove event before a delayed destroy.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Script.Block.Base
{
    public abstract class AttackBaseBlock : BaseBlock
    {
        protected AttackBaseBlock() { }
        public int EffectType { get; protected set; }
        public int EffectRank { get; protected set; }

        protected override void OnInit()
        {
            MainType = BlockType.Attack;
            // Links may continue onto attack or enemy blocks, and the block after this one in a
            // link must be an attack block.
            LinkFitType = new BlockType[] { BlockType.Attack, BlockType.Enemy };
            LinkNextType = BlockType.Attack;
        }
        /// <summary>
        /// Sets the type and upgrade data without placing the block or loading its visuals, which
        /// BaseBlock.Init does.
        /// </summary>
        public override void InfoInit(int upgrade = 0)
        {
            MainType = BlockType.Attack;
            LinkFitType = new BlockType[] { BlockType.Attack, BlockType.Enemy };
            CurrentUpgrade = upgrade;
            this.UpgradeList = new List<UpgradeModel>();
            SetUpgrade();
        }



        public override float Show(float delay)
        {
            ShowObjectSprite.color = new Color(1, 1, 1, 0f);
            BackComponent.Show(showTime, delay);
            LeanTween.value(this.gameObject, new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), showTime).setOnUpdate((Color val) =>
            {
                ShowObjectSprite.color = val;
            }).setDelay(delay);
            //设置块的出场动画
            LeanTween.scale(this.gameObject, new Vector2(Global.BattleBlockScale * 0.5f, Global.BattleBlockScale * 0.5f), 0);
            // The scale was just set to half at once; this grows it to full over showTime. With
            // delay 0.2 and showTime 0.3 the method returns 0.5.
            LeanTween.scale(this.gameObject, new Vector2(Global.BattleBlockScale, Global.BattleBlockScale), showTime).setDelay(delay).setOnStart(()=> { PlayShowSound(); });
            return delay + showTime;
        }

        public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
        {
            PlayActiveSound();
            // The icon rises to local Y 3 over 0.25 s. Then the icon fades over 0.3 s and the
            // background hides over 0.25 s, so everything ends by 0.55 s.
            LeanTween.moveLocalY(this.ShowObjectSprite.gameObject, 3, 0.25f);
            LeanTween.value(this.gameObject, new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), 0.3f).setOnUpdate((Color val) =>
            {
                ShowObjectSprite.color = val;
            }).setDelay(0.25f);
            BackComponent.Hide(0.25f, 0.25f);
            LeanTween.scale(ShowObjectSprite.gameObject, Vector2.one, 0.3f).setDelay(0.25f);
            blockStatus.HideBuff();
        }

        public override string GetBasicDesc()
        {
            int value = GetBasicDescValue();
            // A value of zero or less gives an empty description instead of the formatted text.
            if (value > 0)
            {
                return string.Format(Local.GetBlockText(BlockText.BasicAttackDesc), value);
            }
            else
            {
                return string.Empty;
            }
        }

        public override void DestorySelf()
        {
            CallRemoveEvent();
            // The remove event fires now, but the object stays for 3 s, which is longer than the
            // 0.55 s of ActivedAnimation.
            Destroy(this.gameObject, 3f);
        }
    }
}
