using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Script.Common;
using System.Collections.Generic;

/// <summary>
/// Soul strike on the target; the sound plays at once and, on a hit, the wound comes after PrepareTime.
/// </summary>
public class SoulAttackEffectManager : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] private GameObject main;
    public AudioClip hitclip;
    public AudioClip swingClip;

    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        // Kept hidden until Run so nothing shows between Init and the attack.
        main.SetActive(false);
        Vector3 v1 = target.transform.position - Origin.transform.position;
        transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, v1, new Vector3(0, 0, 1)));
        transform.position = Target.transform.position;
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        meleeCast();
        main.SetActive(true);
        // Only an accepted attack shows the wound; a miss plays the swing sound.
        if (AcceptEffect)
        {
            StartCoroutine(showwound());
            AudioHelper.PlayOneShot(Audio, hitclip, 1f);
        }
        else
        {
            AudioHelper.PlayOneShot(Audio, swingClip, 1f);
        }
    }

    System.Collections.IEnumerator showwound()
    {
        yield return new WaitForSeconds(PrepareTime);
        RunWound();
    }
}
