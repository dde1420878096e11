/*
 * Defines a melee enemy whose move swaps places with the target block and whose attack deals
 * Damage plus a buff on the target. During a move or an attack lean, Move and ReadyAttack raise
 * the sprite, shadow and status canvas sorting orders so the block draws above the others. The
 * tween completion callbacks or FinishAttack then restore those orders. When
 * BlockHelper.IsChompersEat accepts the target, Move first plays moveEffect and hides the target
 * during the swap.
 */
using UnityEngine;
using System.Collections;
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using Assets.Script.Common;
using Assets.Script.Data;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Buff;
using Assets.Script.Effect;

public class ChompersManager : EnemyBaseBlock {

    [SerializeField]
    private BaseEffect moveEffect;

    [SerializeField]
    private BuffBase unhealBuffPrefab;

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_ChompersDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_Chompers);
    }

    protected override void OnInit()
    {
        // Unity's integer Random.Range excludes its upper bound, so damage rolls 5 to 7 and HP 20
        // to 29 before base.OnInit runs.
        DamageOrigin = UnityEngine.Random.Range(5, 8);
        HpOrigin = UnityEngine.Random.Range(20, 30);
        ShieldOrigin = 0;
        ActionPoint = 1;
        AttackRange = 1;
        base.OnInit();
    }

    protected override IEnumerator Move(BaseBlock target)
    {
        // Both blocks' grid and world positions are captured before any tween starts, because each
        // tween's start callback overwrites BattlePos and the two blocks end up in each other's
        // old spots.
        Vector2 oldbattlepos = BattlePos;
        Vector2 oldpos = transform.position;
        Vector2 oldtargetbattlepos = target.BattlePos;
        Vector3 oldtargetpos = target.transform.position;

        ShowObjectSprite.sortingOrder = 100;
        ShadowSprite.sortingOrder = 70;
        ShadowSprite.gameObject.SetActive(true);
        BackComponent.ReadyMove();

        blockStatusCanvas.sortingOrder = 150;

        // In this branch the step sound plays only after the effect's prepare and effect time have
        // passed and the effect is destroyed, whereas the other branch plays it at once.
        if (BlockHelper.IsChompersEat(target))
        {
            BaseEffect effect = Instantiate(moveEffect).GetComponent<BaseEffect>();
            effect.Init(this, target, Blocks);

            effect.Run(true, WoundResultType.Normal);
            yield return new WaitForSeconds(effect.PrepareTime + effect.EffectTime);

            AudioHelper.PlayOneShot(Audio, StepClip, 1);

            effect.DestorySelf();

            float speed = 0.5f;
            // Chompers tweens to the target's old world position and takes its grid position as
            // soon as the tween starts; sorting orders, shadow and BackComponent are reset only on
            // completion.
            LeanTween.move(gameObject, oldtargetpos, speed)
                .setOnStart(() =>
                {
                    BattlePos = oldtargetbattlepos;
                })
                .setOnComplete(() =>
                {
                    ShowObjectSprite.sortingOrder = ShowObjectOrder;
                    ShadowSprite.sortingOrder = -2;
                    ShadowSprite.gameObject.SetActive(false);
                    BackComponent.FinishMove();

                    blockStatusCanvas.sortingOrder = 50;
                });
            // The target moves the opposite way in the same 0.5 seconds, and its LockFrom is set
            // to an empty string once it arrives.
            LeanTween.move(target.gameObject, oldpos, speed)
                .setOnStart(() =>
                {
                    target.BattlePos = oldbattlepos;
                })
                .setOnComplete(() =>
                {
                    target.LockFrom = string.Empty;
                });
            target.Hide(0, true, true, speed / 2, 5f);
            yield return new WaitForSeconds(speed);
        }
        else
        {
            AudioHelper.PlayOneShot(Audio, StepClip, 1);

            float speed = 0.5f;
            LeanTween.move(gameObject, oldtargetpos, speed)
                .setOnStart(() =>
                {
                    BattlePos = oldtargetbattlepos;
                })
                .setOnComplete(() =>
                {
                    ShowObjectSprite.sortingOrder = ShowObjectOrder;
                    ShadowSprite.sortingOrder = -2;
                    ShadowSprite.gameObject.SetActive(false);
                    BackComponent.FinishMove();

                    blockStatusCanvas.sortingOrder = 50;
                });

            LeanTween.move(target.gameObject, oldpos, speed)
                .setOnStart(() =>
                {
                    target.BattlePos = oldbattlepos;
                })
                .setOnComplete(() =>
                {
                    target.LockFrom = string.Empty;
                });
            yield return new WaitForSeconds(speed);
        }
    }

    public override IEnumerator ReadyAttack(BaseBlock target)
    {
        ShowObjectSprite.sortingOrder = 100;
        ShadowSprite.sortingOrder = 70;
        ShadowSprite.gameObject.SetActive(true);
        BackComponent.ReadyMove();

        blockStatusCanvas.sortingOrder = 150;

        int x = 1;
        int y = 1;

        // x and y default to 1 and flip to -1 when the target lies at a greater coordinate, and
        // the tweens use the negated values. Example: self at (2,2), target at (3,2) gives x = -1,
        // y = 1, so the sprite leans +0.25 on X and -0.5 on Y.
        if (target.BattlePos.x > this.BattlePos.x)
        {
            x = -1;
        }
        if (target.BattlePos.y > this.BattlePos.y)
        {
            y = -1;
        }
        
        // The sprite and BackComponent lean together over half of PlayerMoveSpeed with an ease-out
        // curve, while the wait below lasts the full PlayerMoveSpeed so the lean has settled
        // before the attack continues.
        LeanTween.moveLocalY(ShowObjectSprite.gameObject, 0.5f * -y, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
        LeanTween.moveLocalX(ShowObjectSprite.gameObject, 0.25f * -x, Global.PlayerMoveSpeed / 2).setEaseOutCirc();

        LeanTween.moveLocalY(BackComponent.gameObject, 0.5f * -y, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
        LeanTween.moveLocalX(BackComponent.gameObject, 0.25f * -x, Global.PlayerMoveSpeed / 2).setEaseOutCirc();

        yield return new WaitForSeconds(Global.PlayerMoveSpeed);
    }

    public override IEnumerator FinishAttack()
    {
        // Both lean offsets return to local zero in a quarter of PlayerMoveSpeed; sorting orders
        // and the shadow are restored only after that wait, so the block stays on top until it is
        // back in place.
        LeanTween.moveLocalY(ShowObjectSprite.gameObject, 0, Global.PlayerMoveSpeed / 4);
        LeanTween.moveLocalX(ShowObjectSprite.gameObject, 0, Global.PlayerMoveSpeed / 4);

        LeanTween.moveLocalY(BackComponent.gameObject, 0, Global.PlayerMoveSpeed / 4);
        LeanTween.moveLocalX(BackComponent.gameObject, 0, Global.PlayerMoveSpeed / 4);

        yield return new WaitForSeconds(Global.PlayerMoveSpeed / 4);
        ShowObjectSprite.sortingOrder = ShowObjectOrder;
        BackComponent.FinishMove();

        blockStatusCanvas.sortingOrder = 50;
        ShadowSprite.sortingOrder = -2;
        ShadowSprite.gameObject.SetActive(false);

    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        BlockActiveModel[] activelist = new BlockActiveModel[1];
        BlockActiveModel active = new BlockActiveModel();
        int damage = Damage;

        // A fresh effect and a fresh buff instance are made on every call; the buff is attached to
        // the target for 5 rounds alongside Damage.
        BaseEffect effect = Instantiate(AttackEffect).GetComponent<BaseEffect>();
        effect.Init(this, Target, Blocks);
        active.Damage = damage;
        active.Effect = effect;

        BuffBase buffPre = Instantiate(unhealBuffPrefab).GetComponent<BuffBase>();

        BuffModel bm = new BuffModel()
        {
            Buff = buffPre,
            BuffTarget = BuffModel.Target.Target,
            Tag = 0,
            Round = 5
        };

        active.Buffs.Add(bm);

        activelist[0] = active;

        return activelist;
    }
}
