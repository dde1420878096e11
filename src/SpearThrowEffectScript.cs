/*
 * Plays a spear thrust from the origin into the target as a coroutine. Init places the effect on
 * the origin, aims it at the target, hides the spear and stops its particles. The spear fades in
 * while drawing back 0.5 over PrepareTime. The whole effect then travels to the target over
 * EffectTime as the spear returns to its rest offset. On arrival the wound is applied only when
 * the hit is accepted, and the spear fades out over AfterTime.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpearThrowEffectScript : BaseEffect {
  [SerializeField]
  private GameObject spearMain;

  [SerializeField]
  private SpriteRenderer spear;

  [SerializeField]
  private ParticleSystem ps;

  public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks) {
    base.Init(origin, target, blocks);
    transform.position = Origin.transform.position;
    TransformHelper.Aim(transform, Target.gameObject);

    AnimationHelper.Hide(spear);
    ps.Stop();
  }

  public override void Run(bool AcceptEffect, WoundResultType resultType) {
    StartCoroutine(cast(AcceptEffect, resultType));
  }

  IEnumerator cast( bool AcceptEffect, WoundResultType resultType ) {
    //  構え
    AnimationHelper.Show(spear, PrepareTime, 0F, 1F);
    LeanTween.moveLocalX(spearMain, -0.5F, PrepareTime);
    yield return new WaitForSeconds(PrepareTime);

    //  刺突と着弾
    LeanTween.moveLocalX(spearMain, 0F, EffectTime);
    LeanTween.move(gameObject, Target.transform.position, EffectTime).setEaseInCubic();
    // Particles start 20% into the flight and the other 80% is waited out, so the wound lands as
    // the move finishes; e.g. EffectTime 0.5 gives 0.1 s then 0.4 s.
    yield return new WaitForSeconds(EffectTime * 0.2F);
    ps.Play();

    yield return new WaitForSeconds(EffectTime * 0.8F);

    if (AcceptEffect) {    
      RunWound();
    }

    ps.Stop();
    AnimationHelper.Hide(spear, AfterTime, 0F, 0F);
  }

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
