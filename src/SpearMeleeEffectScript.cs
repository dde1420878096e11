/*
 * Animates a spear that fades in, then thrusts at the target a set number of times, dealing a
 * fixed damage to a player target on each thrust. SetAttackTimes turns the configured EffectTime
 * into a per-thrust time and replaces EffectTime with the total; without it attackTimes stays 0
 * and the loop makes no thrust. Each thrust moves forward over half of attackTime and applies the
 * damage, then pulls back while the loop waits a full attackTime.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



using Assets.Script.Common;

using Assets.Script.Main;

using Assets.Script.Buff;

using Assets.Script.Effect.MainEffect;

using Assets.Script.Block.Base;



public class SpearMeleeEffectScript : BaseEffect {

    [SerializeField] GameObject spearMain;

    [SerializeField] SpriteRenderer spearSprite;

    float attackTime;

    int attackTimes, damage;

    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks) {

        base.Init(origin, target, blocks);

        AnimationHelper.Hide(spearSprite);

        transform.position = Origin.transform.position;

        TransformHelper.Aim(transform, target.gameObject);

    }

    /// <summary>
    /// EffectTime is read as the time for one thrust: with EffectTime 0.4 and times 3, attackTime
    /// becomes 0.4 and EffectTime becomes 1.2.
    /// </summary>
    public void SetAttackTimes(int times, int singleDamage) {

        attackTime = EffectTime;

        attackTimes = times;

        EffectTime = attackTime * attackTimes;

        damage = singleDamage;

    }

    public override void Run(bool AcceptEffect, WoundResultType resultType) {

        StartCoroutine(cast());

    }

    IEnumerator cast() {

        AnimationHelper.Show(spearSprite, PrepareTime, 0f, 1f);

        yield return new WaitForSeconds(PrepareTime);

        Vector3 oldpos = spearMain.transform.localPosition;

        int oldangle = 10;

        for (int i = 0; i < attackTimes; i++) {

            int targetAngle = Random.Range(-10, -20);

            Vector2 targetPos = new Vector2(Random.Range(-0.3f, 0.3f), Random.Range(-0.25f, -0.75f));

            meleeCast();

            LeanTween.value(oldangle, targetAngle, attackTime * 0.5f).setOnUpdate((float val) => {

                spearMain.transform.localRotation = Quaternion.Euler(0f, 0f, val);

            }).setEaseInQuint();

            LeanTween.moveLocal(spearMain, targetPos, attackTime * 0.5f).setEaseInQuint();

            yield return new WaitForSeconds(attackTime * 0.5f);

            // Only a player target takes damage here. GetWoundStatus decides whether the hit lands
            // and with what result type before DirectWound runs, and the wound effect plays only
            // on a landed hit.
            if (Target.MainType == BlockType.Player) {

                WoundResultType resultT = WoundResultType.Normal;

                bool res = GameManager.Instance.PlayerInfo.GetWoundStatus(out resultT);

                GameManager.Instance.PlayerInfo.DirectWound(Origin as EnemyBaseBlock, Origin.Battle_Manager.Player, res, resultT, damage);

                if (res)

                    RunWound();

            }// ---------------->Player受擊處理

            // Each pull-back ends 0.2 further along both axes and a few degrees off, so the
            // resting pose drifts from thrust to thrust. The int Range gives oldangle − 1 to
            // oldangle + 4.
            oldpos = TransformHelper.Shift(oldpos, 0.2f, 0.2f);

            oldangle = Random.Range(oldangle - 1, oldangle + 5);

            LeanTween.value(targetAngle, oldangle, attackTime * 0.5f).setOnUpdate((float val) => {

                spearMain.transform.localRotation = Quaternion.Euler(0f, 0f, val);

            }).setEaseOutSine();

            LeanTween.moveLocal(spearMain, oldpos, attackTime * 0.5f).setEaseOutSine();

            yield return new WaitForSeconds(attackTime);

        }

        AnimationHelper.Hide(spearSprite, PrepareTime, 0f, 0f);

    }

}
