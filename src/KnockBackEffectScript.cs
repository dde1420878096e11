/*
 * Knocks the target up to impactRange cells away from the attacker and can stun enemies around it.
 * Init parents the effect to the attacker and turns it toward the target. cast lunges the
 * attacker, shows the slash, waits PrepareTime and plays the hit clip; then, on an accepted hit,
 * it works out how far the target can be pushed. If it can move, the target trades grid cells with
 * the landing block, which is hidden while the target slides over. stun runs after the slide, or
 * at once when no move is possible.
 */
using Assets.Script.Common;
using Assets.Script.Buff;
using UnityEngine;
using Assets.Script.Main;

public class KnockBackEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] private GameObject slash;

    [SerializeField] private AudioClip hitClip;
    [SerializeField] private AudioClip hitdownClip;
    [SerializeField] private Assets.Script.Effect.WoundEffect.BaseWoundEffect stunShow;
    [SerializeField] private Assets.Script.Buff.BuffBase stunBuff;
    /// <summary>
    /// Largest number of cells the target can be pushed.
    /// </summary>
    private int impactRange = 2;
    public override void Init(BaseBlock origin, BaseBlock target, System.Collections.Generic.List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        slash.SetActive(false);
        Vector3 v1 = target.transform.position - Origin.transform.position;
        transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, v1, new Vector3(0, 0, 1)));
        transform.SetParent(origin.transform);
        transform.localPosition = Vector3.zero;
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(cast(AcceptEffect, resultType));
    }
    System.Collections.IEnumerator cast(bool AcceptEffect, WoundResultType resultType)
    {
        knock();
        slash.SetActive(true);
        yield return new WaitForSeconds(PrepareTime);
        AudioHelper.PlayOneShot(Audio, hitClip, 1f);
        if (!AcceptEffect)
            yield break;

        // xdir and ydir are the signs of the target's offset from the origin on each axis, so a
        // diagonal attack pushes diagonally. Origin (1,1) and target (2,1) give (1,0).
        int xdir = 0;
        if (Origin.BattlePos.x > Target.BattlePos.x)
            xdir = -1;
        if (Origin.BattlePos.x < Target.BattlePos.x)
            xdir = 1;

        int ydir = 0;
        if (Origin.BattlePos.y > Target.BattlePos.y)
            ydir = -1;
        if (Origin.BattlePos.y < Target.BattlePos.y)
            ydir = 1;

        // dir becomes the count of clear steps. The loop stops at the first step with no block or
        // with an enemy, leaving r - 1; if every step is clear, it stays impactRange. For example,
        // step 1 clear and step 2 an enemy gives dir 1.
        int dir = impactRange;
        for (int r = 1; r <= impactRange; r++)
        {
            Vector2 pos = new Vector2(Target.BattlePos.x + (r * xdir), Target.BattlePos.y + (r * ydir));
            BaseBlock nextBlock = Blocks.Find(t => t.BattlePos == pos);
            if (!nextBlock || nextBlock.MainType == BlockType.Enemy)
            {
                dir = r - 1;
                break;
            }
        }

        if (dir > 0)
        {
            Vector2 decidepos = new Vector2(Target.BattlePos.x + (dir * xdir), Target.BattlePos.y + (dir * ydir));
            BaseBlock landBlock = Blocks.Find(t => t.BattlePos == decidepos);
            // The landing block takes the target's old BattlePos and the target gets decidepos,
            // swapping their cells. The target's BattlePos changes at once, while its visual move
            // waits another PrepareTime and lasts 0.2 s.
            landBlock.BattlePos = Target.BattlePos;
            landBlock.Hide(0, true, true, 0.25f);
            Target.ReadyMove();
            LeanTween.move(Target.gameObject, landBlock.transform.position, 0.2f).setDelay(PrepareTime).setEaseInOutBounce().setOnComplete(() =>
            {
                Target.FinishMove();
                stun();
            });
            Target.BattlePos = decidepos;
        }
        else
        {
            stun();

        }
    }

    /// <summary>
    /// Only when Param is 1: every enemy within one cell of the target on both axes (the target
    /// too, if it is an enemy) gets its own instance of stunBuff.
    /// </summary>
    private void stun()
    {
        if (Param == 1)
        {
            var list = Blocks.FindAll(t => Mathf.Abs(t.BattlePos.y - Target.BattlePos.y) <= 1 && Mathf.Abs(t.BattlePos.x - Target.BattlePos.x) <= 1 && t.MainType == BlockType.Enemy);
            foreach (BaseBlock enemy in list)
            {
                var buffClone = Instantiate<BuffBase>(stunBuff);
                buffClone.Init(0, Blocks, enemy, -99);
                enemy.AddBuff(buffClone);
            }
        }
    }

    /// <summary>
    /// Moves the attacker to the target's position over PrepareTime, then back to where it started
    /// in 0.25 s. It is virtual, so a subclass can replace the lunge.
    /// </summary>
    protected virtual void knock()
    {
        Vector3 v = Origin.transform.position;
        LeanTween.move(Origin.gameObject, Target.transform.position, PrepareTime);
        LeanTween.move(Origin.gameObject, v, 0.25f).setDelay(PrepareTime);
    }
}
