/*
 * Throws a hook and chain from the origin to the target, wounds, then swaps the target with a
 * replacement block both on screen and in BattlePos. Run records the target's positions and starts
 * the cast coroutine. SetNewPos must have supplied replaceBlock before the coroutine passes
 * PrepareTime + EffectTime. During AfterTime the replacement shrinks, jumps to the target's old
 * spot and grows back, while the target is dragged with the hook to the replacement's old spot.
 * Each side clears its LockFrom when its own move finishes.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



using Assets.Script.Common;

using Assets.Script.Main;


using Assets.Script.Effect.MainEffect;



public class ChainPullEffectScript : BaseEffect {

    [SerializeField] ParticleSystem hook;

    [SerializeField] LineRenderer line;

    [SerializeField] AudioClip ChainClip, HitClip;

    BaseBlock replaceBlock;

    /// <summary>
    /// These are stored as Vector2, so positions written back from them get a z of 0.
    /// </summary>
    Vector2 oldReplacePos, oldReplaceBattlePos, oldTargetPos, oldTargetBattlePos;



    public override void Run(bool AcceptEffect, WoundResultType resultType) {

        oldTargetPos = Target.transform.position;

        oldTargetBattlePos = Target.BattlePos;

        hook.transform.position = Origin.transform.position;

        // Both line ends start at the origin so the chain grows from nothing as the hook travels.
        line.SetPositions(new Vector3[] { Origin.transform.position, Origin.transform.position });

        StartCoroutine(cast(AcceptEffect, resultType));

    }

    public void SetNewPos(BaseBlock block) {

        replaceBlock = block;

        oldReplacePos = replaceBlock.transform.position;

        oldReplaceBattlePos = replaceBlock.BattlePos;

    }

    IEnumerator cast(bool AcceptEffect, WoundResultType resultType) {

        GameObjectAudioHelper.PlayClipOneShot(this, ChainClip);

        LeanTween.value(gameObject, Origin.transform.position, Target.transform.position, PrepareTime).setOnUpdate((Vector3 pos) => {

            hook.transform.position = pos;

            line.SetPosition(1, pos);

        });

        yield return new WaitForSeconds(PrepareTime);

        if (AcceptEffect)
            RunWound();

        GameObjectAudioHelper.PlayClipOneShot(this, HitClip);

        yield return new WaitForSeconds(EffectTime);

        Vector3 replaceblockscale = replaceBlock.transform.localScale;

        // Shrinking and regrowing each take half of AfterTime, so the replacement is back at full
        // size as the target's drag ends.
        LeanTween.scale(replaceBlock.gameObject, Vector2.zero, AfterTime * 0.5f).setOnComplete(() => {

            replaceBlock.BattlePos = oldTargetBattlePos;

            replaceBlock.transform.position = oldTargetPos;

            LeanTween.scale(replaceBlock.gameObject, replaceblockscale, AfterTime * 0.5f).setOnComplete(() => {

                replaceBlock.LockFrom = string.Empty;

            });

        });

        LeanTween.value(gameObject, oldTargetPos, oldReplacePos, AfterTime).setOnUpdate((Vector3 pos) => {

            Target.transform.position = pos;

            hook.transform.position = pos;

            line.SetPosition(1, pos);

        }).setEaseInExpo().setOnComplete(() => {

            Target.transform.position = oldReplacePos;

            Target.LockFrom = string.Empty;

            Target.BattlePos = oldReplaceBattlePos;

            Destroy(line.gameObject);

            Destroy(hook.gameObject);

        });

        // The second chain sound plays halfway through the swap, when the replacement has vanished
        // and been moved.
        yield return new WaitForSeconds(AfterTime * 0.5f);

        GameObjectAudioHelper.PlayClipOneShot(this, ChainClip);

    }

    // Use this for initialization

    void Start() {



    }



    // Update is called once per frame

    void Update() {



    }

}
