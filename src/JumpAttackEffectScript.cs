/*
 * Plays a blade strike that flies from the origin to the target. Init centres the effect on the
 * origin, turns it toward the target and hides the blade. Run fades the blade in over PrepareTime
 * and, after the same delay, moves the blade's parent onto the target with the trail running
 * during the flight. On arrival the hit particles and sound play and the blade fades out over
 * AfterTime.
 */
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections.Generic;
using UnityEngine;

public class JumpAttackEffectScript : BaseEffect {
  [SerializeField]
  private ParticleSystem hitPS;

  [SerializeField]
  private ParticleSystem trailPS;

  [SerializeField]
  private SpriteRenderer blade;

  [SerializeField]
  private AudioClip hitClip;

  private Vector3 originOldPos;

  public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks) {
    base.Init(origin, target, blocks);
    transform.position = origin.transform.position;

    Vector3 direction = target.transform.position - Origin.transform.position;
    this.transform.Rotate(new Vector3(0, 0, 1), AngleSigned(this.transform.right, direction, new Vector3(0, 0, 1)));
    AnimationHelper.Hide(blade);
  }

  public override void Run(bool AcceptEffect, WoundResultType resultType) {
    AnimationHelper.Show(blade, PrepareTime, 0F, 1F);
    // The blade's parent is moved rather than the blade, so the blade keeps its local offset
    // inside it.
    LeanTween.move(blade.transform.parent.gameObject, Target.transform.position, EffectTime)
      .setDelay(PrepareTime)
      .setEaseInCubic()
      .setOnComplete(() => {
        hitPS.transform.position = Target.transform.position;
        hitPS.Play();
        trailPS.Stop();
        AnimationHelper.Hide(blade, AfterTime, 0F, 0F);
        AudioHelper.PlayOneShot(Audio, hitClip, 1F);
      })
      .setOnStart(() => {
        trailPS.Play();
      });
  }

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
