/*
 * Plays a push explosion that can knock the target further along the origin-to-target direction.
 * The coroutine plays particles at the origin and waits PrepareTime. If the hit is accepted, it
 * looks up to impactRange - 1 cells beyond the target for a block that BlockHelper.IsNature
 * accepts. When one is found, the target tweens onto that block's tile while the block shrinks,
 * moves to the target's old place and grows back, swapping the two.
 */
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PushExplisionEffectManager : BaseEffect {
  [SerializeField]
  private ParticleSystem ps;

  private int impactRange = 3;

  public override void Run(bool AcceptEffect, WoundResultType resultType) {
    StartCoroutine(cast(AcceptEffect, resultType));
  }

  IEnumerator cast(bool AcceptEffect, WoundResultType resultType) {
    transform.position = Origin.transform.position;
    ps.Play();
    yield return new WaitForSeconds(PrepareTime);

    if(AcceptEffect) {
      // Each axis step is -1, 0 or 1 from the sign of target minus origin; e.g. origin (1,2) and
      // target (3,2) give x 1 and y 0, pushing along +x.
      int xDirection = 0, yDirection = 0;

      if(Origin.BattlePos.x > Target.BattlePos.x) {
        xDirection = -1;
      } 
      if(Origin.BattlePos.x < Target.BattlePos.x) {
        xDirection = 1;
      }
      if (Origin.BattlePos.y > Target.BattlePos.y) {
        yDirection = -1;
      }
      if(Origin.BattlePos.y < Target.BattlePos.y) {
        yDirection = 1;
      }

      BaseBlock decideblock = null;
      // The farthest cell is tried first, so with impactRange 3 the loop checks 2 cells out, then
      // 1 cell out, and stops at the first match; no cell is checked when impactRange is 1 or
      // less.
      for(int wp = impactRange - 1; wp > 0; wp--) {
        Vector2 pos = new Vector2(Target.BattlePos.x + (wp * xDirection), Target.BattlePos.y + (wp * yDirection));
        BaseBlock nb = Blocks.Find(t => t.BattlePos == pos);
        if(nb != null && BlockHelper.IsNature(nb)) {
          decideblock = nb;
          break;
        }
      }

      if(decideblock != null) {
        Vector3 oldtargetpos = Target.transform.position;
        Vector2 oldtargetbattlepos = Target.BattlePos;

        Vector3 newpos = decideblock.transform.position;
        Vector2 newbattlepos = decideblock.BattlePos;

        Target.ReadyMove();
        LeanTween.move(Target.gameObject, newpos, this.EffectTime)
          .setDelay(this.PrepareTime)
          .setEaseInOutBounce()
          .setOnComplete(() => {
            Target.FinishMove();
            // The grid position changes only after FinishMove, once the tween has ended.
            Target.BattlePos = newbattlepos;
          });

        Vector3 blockscale = decideblock.transform.localScale;
        LeanTween.scale(
          decideblock.gameObject,
          Vector3.zero,
          this.EffectTime / 2
        ).setOnComplete(() => {
          decideblock.transform.position = oldtargetpos;
          decideblock.BattlePos = oldtargetbattlepos;
          LeanTween.scale(
            decideblock.gameObject,
            blockscale,
            this.EffectTime / 2 
          );
        });
      }
    }
  }

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
