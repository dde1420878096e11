/*
 * Plays a thrown-spear attack as a coroutine: the spear fades in, dips, flies upward out of view,
 * then drops onto the target from above. Init places the effect on the origin and hides the spear,
 * so it has to run before Run. The wound is applied only when the falling spear lands and the hit
 * was accepted, and the spear object is destroyed at that moment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;

public class DeadlyThrowEffectScript : BaseEffect {
  [SerializeField]
  private SpriteRenderer spear;

  [SerializeField]
  private ParticleSystem spearPs;

  [SerializeField]
  private ParticleSystem speedPs;

  [SerializeField]
  private AudioClip throwClip;

  [SerializeField]
  private AudioClip dropClip;

  [SerializeField]
  private AudioClip hitClip;

  public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks) {
    base.Init(origin, target, blocks);
    this.transform.position = Origin.transform.position;

    AnimationHelper.Hide(spear);
   }

  public override void Run(bool AcceptEffect, WoundResultType resultType) {
    StartCoroutine(cast(AcceptEffect));
  }

  IEnumerator cast(bool AcceptEffect) {
    AnimationHelper.Show(spear, 0.1F, 0F, 1F);
    // Fixed waits pace the sequence: 0.6 s shown, 0.3 s dip, 0.5 s upward flight, 0.5 s pause, so
    // the drop starts about 1.9 s after Run.
    yield return new WaitForSeconds(0.6F);

    LeanTween.moveY(spear.gameObject, spear.transform.position.y - 0.5F, 0.3F);
    yield return new WaitForSeconds(0.3F);
    spearPs.Play();

    LeanTween.moveY(spear.gameObject, spear.transform.position.y + 30, 0.5F).setEaseInCirc();
    AudioHelper.PlayOneShot(Audio, throwClip, 1F);
    yield return new WaitForSeconds(0.5F);
    AudioHelper.PlayOneShot(Audio, dropClip, 1F);

    yield return new WaitForSeconds(0.5F);

    spear.transform.rotation = new Quaternion(0, 0, 180, 0);
    // The spear is placed 30 units above the target and falls to 0.5 above the target's centre.
    spear.transform.position = new Vector3(Target.transform.position.x, Target.transform.position.y + 30);
    LeanTween.moveY(
      spear.gameObject,
      Target.transform.position.y + 0.5F,
      0.5F
    ).setOnComplete(() => {
      Destroy(spear.gameObject);
      if (AcceptEffect)
        RunWound();
    });

    // The speed particles start 0.4 s into the 0.5 s fall, just before the spear lands, 3 units
    // above the target.
    yield return new WaitForSeconds(0.4F);

    speedPs.transform.position = new Vector3(Target.transform.position.x, Target.transform.position.y + 3);
    speedPs.Play();
  }
}
