/*
 * Throws a sword from the attacker along a curved path to the target. Init makes both sword
 * sprites transparent, places the effect at the origin and turns it toward the target. Run fades
 * the first sword in, tilts the swords apart during PrepareTime, and then spins the first sword
 * while it follows a random spline. On arrival it hides the sword, wounds the target if accepted
 * and plays the hit clip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Script.Common;

public class DoubleThrowEffectManager : Assets.Script.Effect.MainEffect.BaseEffect
{

    public SpriteRenderer sword1;
    public SpriteRenderer sword2;
    public GameObject s2;
    public AudioClip hitClip;

    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        sword1.color = new Color(1, 1, 1, 0);
        sword2.color = new Color(1, 1, 1, 0);
        transform.position = origin.transform.position;
        Vector3 v1 = target.transform.position - Origin.transform.position;
        transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, v1, new Vector3(0, 0, 1)));
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        meleeCast();
        // The fade-in takes half of PrepareTime, so the sword is fully visible before the tilt
        // ends.
        LeanTween.value(0, 1, PrepareTime / 2.0f).setOnUpdate((float val) =>
        {
            sword1.color = new Color(1, 1, 1, val);
        });
        LeanTween.rotateLocal(sword1.gameObject, new Vector3(0, 0, -20), PrepareTime);
        LeanTween.rotateLocal(s2.gameObject, new Vector3(0, 0, 20), PrepareTime);
        // After PrepareTime the angle runs from -20 to -380 every 0.2 s, three times. Starting at
        // -20 matches the tilt set by rotateLocal, so the spin begins without a jump.
        LeanTween.value(20, 380, 0.2f).setOnUpdate((float val) =>
        {
            sword1.transform.localRotation = Quaternion.Euler(0, 0, -val);
        }).setDelay(PrepareTime).setLoopCount(3);
        // GetSpline receives 1 + rand and 1 + rand2, each in 1.1..2.0 (for example, rand 0.4 gives
        // 1.4), so successive throws take differing curves.
        float rand = Random.Range(0.1f, 1.0f);
        float rand2 = Random.Range(0.1f, 1.0f);
        Vector3[] point = BlockHelper.GetSpline(sword1.transform.position, Target.transform.position, 1 + rand, 1 + rand2);
        LeanTween.moveSpline(sword1.gameObject, point, EffectTime).setDelay(PrepareTime).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
        {
            sword1.color = new Color(0, 0, 0, 0);
            if (AcceptEffect)
                RunWound();
            GameObjectAudioHelper.PlayClipOneShot(this, hitClip);
        });
    }
}
