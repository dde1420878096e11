/*
 * Shows a scratch at the target. Init moves the effect onto the target, and Run activates the main
 * visual. Only on an accepted hit does Run play the hit clip and start wound, which waits
 * EffectTime and then applies the wound; a miss shows the visual alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Script.Common;

public class DragonScratchEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    public GameObject main;
    public AudioClip hitClip;

    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        transform.position = Target.transform.position;
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        main.SetActive(true);
        if (AcceptEffect)
        {
            GameObjectAudioHelper.PlayClipOneShot(this, hitClip);
            StartCoroutine(wound());
        }
    }

    IEnumerator wound()
    {
        yield return new WaitForSeconds(EffectTime);
        RunWound();
    }
}
