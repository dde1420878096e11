/*
 * Plays a charge attack in which the origin block rushes at the target and ends up swapped with a
 * block picked by BlockHelper.SearchDirectionNearby. A tail object is parented to the origin and
 * turned toward the target. The origin then tweens to a point between that block and the target.
 * When that tween ends, the origin takes the block's grid position, the impact plays if the hit is
 * accepted, and the origin slides onto the block's tile. Meanwhile the block shrinks, jumps to the
 * origin's old place and grows back.
 */
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using UnityEngine;

public class ChargeEffectManager : BaseEffect {
  [SerializeField]
  private GameObject tailPrefab;

  [SerializeField]
  private GameObject impactPSPrefab;

  [SerializeField]
  private AudioClip impactClip;

  public override void Run(bool AcceptEffect, WoundResultType resultType) {
    // The origin's world and grid positions are captured before anything moves, because the picked
    // block is placed there once it has shrunk.
    Vector3 oldoriginpos = Origin.transform.position;
    Vector2 oldoriginbattlepos = Origin.BattlePos;

    BaseBlock block = BlockHelper.SearchDirectionNearby(this.Blocks, Origin, Target);

    Vector3 oldmovetargetpos = block.transform.position;
    Vector2 oldmovetargetbattlepos = block.BattlePos;

    GameObject tail = GameObject.Instantiate(tailPrefab);
    tail.transform.SetParent(Origin.transform);
    tail.transform.localPosition = Vector3.zero;
    tail.transform.localScale = Vector3.one;

    Vector3 direction = Target.transform.position - Origin.transform.position;
    tail.transform.Rotate(new Vector3(0, 0, 1), AngleSigned(this.transform.right, direction, new Vector3(0, 0, 1)));
    Vector3 impactposition = BlockHelper.GetBetweenPointByPercent(block.transform.position, Target.transform.position, 0.5F);
    Origin.ReadyMove();
    LeanTween
      .move(Origin.gameObject, impactposition, EffectTime)
      .setEaseInExpo()
      .setOnComplete(() => {
        // The grid position and the move back onto the tile happen whether or not the hit is
        // accepted; only the impact needs AcceptEffect.
        Origin.BattlePos = oldmovetargetbattlepos;

        Destroy(tail);
        if (AcceptEffect) {
          Vector3 ps = BlockHelper.GetBetweenPointByPercent(impactposition, Target.transform.position, 0.5F);
          GameObject imp = GameObject.Instantiate(impactPSPrefab);
          imp.transform.position = ps;
          Destroy(imp, 1F);
          AudioHelper.PlayOneShot(Audio, impactClip, 1F);
        }

        LeanTween.move(Origin.gameObject, oldmovetargetpos, AfterTime);
      });

    // The block's own scale is saved so it grows back to that size rather than to one.
    Vector3 blockscale = block.transform.localScale;

    // Both halves of the shrink-and-grow take EffectTime / 2, so the block is back at full size on
    // the origin's old tile when the origin's rush tween ends.
    LeanTween.scale(
      block.gameObject,
      Vector3.zero,
      EffectTime / 2
    ).setOnComplete(() => {
      block.transform.position = oldoriginpos;
      block.BattlePos = oldoriginbattlepos;
      block.LockFrom = string.Empty;

      LeanTween.scale(
        block.gameObject,
        blockscale,
        EffectTime / 2
      );
    });
  }

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
