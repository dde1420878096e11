/*
 * Plays a cannon shot aimed from the origin at the target. Init puts the effect on the origin,
 * rotates it toward the target, makes the cannon clear and hides the bullet and its fire
 * particles. Run then schedules three phases. First the cannon and bullet fade in over PrepareTime
 * / 2. After a further PrepareTime / 2 the bullet flies to the target in EffectTime / 2, wounding
 * it on arrival when the hit is accepted. Finally a separate tween fades the cannon out over
 * AfterTime.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Common;

public class PlantCannonEffectScript : BaseEffect {
  [SerializeField]
  private GameObject firePS;

  [SerializeField]
  private GameObject bullet;

  [SerializeField]
  private SpriteRenderer connanSprite;

  [SerializeField]
  private SpriteRenderer bulletSprite;

  [SerializeField]
  private AudioClip fireClip;

  [SerializeField]
  private AudioClip hitClip;

  public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks) {
    base.Init(origin, target, blocks);
    transform.position = Origin.transform.position;

    Vector3 direction = target.transform.position - Origin.transform.position;
    this.transform.Rotate(new Vector3(0, 0, 1), AngleSigned(this.transform.right, direction, new Vector3(0, 0, 1)));
    connanSprite.color = new Color(1, 1, 1, 0);
    AnimationHelper.Hide(bulletSprite);
    firePS.SetActive(false);
  }

  public override void Run(bool AcceptEffect, WoundResultType resultType) {
    LeanTween.value(
      connanSprite.gameObject,
      new Color(1, 1, 1, 0),
      new Color(1, 1, 1, 1),
      PrepareTime / 2
    ).setOnUpdate(
      (Color val) => {
        connanSprite.color = val;
        // The bullet fades in with the cannon but is not part of the later fade-out; it is
        // destroyed on impact instead.
        bulletSprite.color = val;
      }
    ).setOnComplete(() => {
      AudioHelper.PlayOneShot(Audio, fireClip, 0.1F, 1F);
      LeanTween
        .move(
          bullet,
          Target.transform.position,
          EffectTime / 2
        ).setDelay(PrepareTime / 2)
        .setOnStart(() => {
          firePS.SetActive(true);
        })
        .setOnComplete(() => {
          if (AcceptEffect)
            RunWound();
          AudioHelper.PlayOneShot(Audio, hitClip, 1F);
          Destroy(bullet);
        })
        .setEaseInQuad();
    });

    // This fade-out is scheduled at once with its own delay, so it is timed from Run, not from the
    // hit; with the numbers above it starts at 2 s, after the impact.
    LeanTween.value(
      connanSprite.gameObject,
      new Color(1, 1, 1, 1),
      new Color(1, 1, 1, 0),
      AfterTime
    )
    .setOnUpdate(
      (Color val) => {
        connanSprite.color = val;
      }
    ).setDelay(PrepareTime + EffectTime);
  }

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
