/*
 * An enemy block with a pair of eye sprites layered over its body, which uses the base attack
 * calculation unchanged. ReadyAttack raises the sorting orders, shows the shadow and tweens the
 * body and its back component a short way in the direction opposite the target. FinishAttack
 * tweens them back and restores the sorting orders, so the two must be called as a pair. On death,
 * the eyes are hidden before the base Kill runs, and ActiveBlock returns an empty model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using UnityEngine;

public class FireSkullManager : EnemyBaseBlock
{
    //Eye
    [SerializeField]
    private SpriteRenderer LeftEyeSprite;

    [SerializeField]
    private SpriteRenderer RightEyeSprite;

    [SerializeField]
    private BaseEffect attackEffect2;

    [SerializeField]
    private BuffBase attackbuff2;

    private int damage2 = 10;

    protected BaseEffect AttackEffect2
    {
        get { return attackEffect2; }
    }

    protected BuffBase Attackbuff2
    {
        get { return attackbuff2; }
    }

    protected override void OnInit()
    {
        // The int ranges exclude the upper bound, so damage is 3 to 5, HP is 5 to 9 and shield is
        // 0 to 5.
        DamageOrigin = UnityEngine.Random.Range(3, 6);
        HpOrigin = UnityEngine.Random.Range(5, 10);
        ShieldOrigin = UnityEngine.Random.Range(0, 6);
        ActionPoint = 2;
        AttackRange = 3;
        base.OnInit();
    }

    public override float Kill()
    {
        // The eyes are separate sprites, so they are hidden here before the base kill handling
        // runs.
        LeftEyeSprite.gameObject.SetActive(false);
        RightEyeSprite.gameObject.SetActive(false);
        return base.Kill();
    }

    public override IEnumerator ReadyAttack(BaseBlock target)
    {
        // These orders keep the attacker drawn over other blocks, with the eyes at 101 just above
        // the body at 100 and the shadow below them at 70.
        ShowObjectSprite.sortingOrder = 100;
        LeftEyeSprite.sortingOrder = 101;
        RightEyeSprite.sortingOrder = 101;

        BackComponent.ReadyMove();
        ShadowSprite.sortingOrder = 70;
        ShadowSprite.gameObject.SetActive(true);
        blockStatusCanvas.sortingOrder = 150;

        int xdir = 1;
        int ydir = 1;
        // Each direction is negative when the target lies further along that axis, so the lean
        // goes away from the target. For example, a target up and to the right moves the sprite
        // left by 0.25 and down by 0.5.
        if (target.BattlePos.x > BattlePos.x)
            xdir = -1;
        if (target.BattlePos.y > BattlePos.y)
            ydir = -1;

        LeanTween.moveLocalY(ShowObjectSprite.gameObject, 0.5f * ydir, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
        LeanTween.moveLocalX(ShowObjectSprite.gameObject, 0.25f * xdir, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
        LeanTween.moveLocalY(BackComponent.gameObject, 0.5f * ydir, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
        LeanTween.moveLocalX(BackComponent.gameObject, 0.25f * xdir, Global.PlayerMoveSpeed / 2).setEaseOutCirc();
        // The tweens take half of PlayerMoveSpeed, but the wait lasts the full value, so the lean
        // has finished before the attack continues.
        yield return new WaitForSeconds(Global.PlayerMoveSpeed);
    }

    public override IEnumerator FinishAttack()
    {
        LeanTween.moveLocalY(ShowObjectSprite.gameObject, 0, Global.PlayerMoveSpeed / 4);
        LeanTween.moveLocalX(ShowObjectSprite.gameObject, 0, Global.PlayerMoveSpeed / 4);
        LeanTween.moveLocalY(BackComponent.gameObject, 0, Global.PlayerMoveSpeed / 4);
        LeanTween.moveLocalX(BackComponent.gameObject, 0, Global.PlayerMoveSpeed / 4);
        // The sorting orders are only restored after the quarter-length return tweens have had
        // time to finish, with the eyes again one above ShowObjectOrder.
        yield return new WaitForSeconds(Global.PlayerMoveSpeed / 4);

        ShowObjectSprite.sortingOrder = this.ShowObjectOrder;
        LeftEyeSprite.sortingOrder = this.ShowObjectOrder + 1;
        RightEyeSprite.sortingOrder = this.ShowObjectOrder + 1;

        BackComponent.FinishMove();
        blockStatusCanvas.sortingOrder = 50;
        ShadowSprite.sortingOrder = -2;
        ShadowSprite.gameObject.SetActive(false);
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        return base.CalcEnemyAttack(currentAP);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_FireSkullDesc);
    }

    public override BlockActiveModel ActiveBlock()
    {
        // A new empty model is returned instead of running any base activation.
        return new BlockActiveModel();
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_FireSkull);
    }
}
