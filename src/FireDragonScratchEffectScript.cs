/*
 * Shows a fiery scratch at the target. Init moves the effect onto the target, and Run activates
 * the main visual. Only on an accepted hit does Run play the hit clip and start wound. wound waits
 * EffectTime, applies the wound and, when the target is the player, calls ExplosionBuff with
 * BurnBuffScript on the player's info.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Script.Common;
using Assets.Script.Main;

public class FireDragonScratchEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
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
        if (Target.MainType == BlockType.Player)
        {
            GameManager.Instance.PlayerInfo.ExplosionBuff<BurnBuffScript>();
        }
    }
}
