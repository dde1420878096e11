/*
 * Shows a slash at the target. Init hides the slash object and turns the effect along the
 * attacker-to-target direction; Run moves the effect onto the target and starts cast. cast starts
 * the melee motion and shows the slash, plays the hit clip after PrepareTime, and applies the
 * wound after a further EffectTime, only on an accepted hit.
 */
using Assets.Script.Common;
using UnityEngine;

public class FireSlashScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    public GameObject slash;
    public AudioClip slashClip;
    public AudioClip hitClip;

    public override void Init(BaseBlock origin, BaseBlock target, System.Collections.Generic.List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        slash.SetActive(false);
        Vector3 v1 = target.transform.position - Origin.transform.position;
        transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, v1, new Vector3(0, 0, 1)));
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        transform.position = Target.transform.position;
        StartCoroutine(cast(AcceptEffect, resultType));
    }

    System.Collections.IEnumerator cast(bool AcceptEffect, WoundResultType resultType)
    {
        meleeCast();
        slash.SetActive(true);
        yield return new WaitForSeconds(PrepareTime);
        AudioHelper.PlayOneShot(Audio, hitClip, 1);
        yield return new WaitForSeconds(EffectTime);
        if (AcceptEffect)
        {
            RunWound();
        }
    }
}
