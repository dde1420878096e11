/*
 * Plays a beam that runs from the origin through the target and on to the edge of the grid.
 * GetLine builds the blocks on that line, starting with the target and stepping by the
 * origin-to-target offset until it leaves the grid. Run stretches the beam's end to the last block
 * over PrepareTime, then spawns a wound effect on each enemy in the list. After PrepareTime +
 * EffectTime it narrows the beam over AfterTime. At the end it applies direct damage to each
 * listed enemy other than the target.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Effect.WoundEffect;
using System.Collections.Generic;
using UnityEngine;

public class SuperSpearEffectScript : BaseEffect {
  [SerializeField]
  private ParticleSystem startPs;

  [SerializeField]
  private ParticleSystem impactPs;

  [SerializeField]
  private LineRenderer beam;

  [SerializeField]
  private AudioClip hitClip;

  public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks) {
    base.Init(origin, target, blocks);
    Vector3 direction = target.transform.position - Origin.transform.position;
    this.transform.Rotate(new Vector3(0, 0, 1), AngleSigned(this.transform.right, direction, new Vector3(0, 0, 1)));
  }

  public override void Run(bool AcceptEffect, WoundResultType resultType) {
    List<BaseBlock> line = GetLine();

    if(line == null || line.Count == 0) {
      return;
    }

    Vector3 endPos = line[line.Count - 1].transform.position;
    beam.SetPosition(0, Origin.transform.position);
    startPs.transform.position = Origin.transform.position;
    impactPs.transform.position = Origin.transform.position;

    startPs.Play();
    impactPs.Play();

    AudioHelper.PlayOneShot(Audio, hitClip, 1F);

    LeanTween.value(
      this.gameObject, 
      Origin.transform.position, 
      endPos, 
      PrepareTime
    ).setOnUpdate(
      (Vector2 pos) => {
        impactPs.transform.position = pos;
        beam.SetPosition(1, pos);
      },
      null
    ).setOnComplete(() => {
      foreach(BaseBlock block in line) {
        if(block.MainType == BlockType.Enemy) {
          BaseWoundEffect go = Instantiate(WoundPrefab).GetComponent<BaseWoundEffect>();
          go.Init(Origin, block);
          go.Effect();
          // Each wound effect object is removed EffectTime + AfterTime after the beam reaches the
          // last block.
          Destroy(go.gameObject, EffectTime + AfterTime);
        }
      }
    });

    LeanTween.value(
      this.gameObject,
      1.5F,
      0.3F,
      AfterTime
    ).setOnUpdate(
      (float val) => {
        beam.endWidth = val;
        beam.startWidth = val;
      }
    ).setOnComplete(() => {
      startPs.Stop();
      impactPs.Stop();          
      Destroy(beam);
      foreach (BaseBlock block in line) {
        // The target gets only the spawned wound effect; other enemies on the line also take a
        // direct hit, and only when their GetWoundStatus returns true.
        if (block.MainType == BlockType.Enemy && block != Target) {
          EnemyBaseBlock enemy = block as EnemyBaseBlock;
          WoundResultType type = WoundResultType.Normal;
          bool opw = enemy.GetWoundStatus(out type);
          if(opw) {
            enemy.DirectWound(Origin, opw, type, CurrentDamageInCombat, 0, 0);
          }
        }
      }
    }).setDelay(PrepareTime + EffectTime);
  }

  public List<BaseBlock> GetLine() {
    List<BaseBlock> line = new List<BaseBlock>();

    // The step is origin minus target and is subtracted each time, so the walk goes past the
    // target away from the origin; e.g. origin (1,1) and target (2,1) give step (1,0) and visit x
    // 3, 4 and on until x reaches Global.BattleXNum.
    int xDiff = Origin.BattlePosX - Target.BattlePosX;
    int yDiff = Origin.BattlePosY - Target.BattlePosY;

    line.Add(Target);
    int x = Target.BattlePosX;
    int y = Target.BattlePosY;

    while (true) {
      x -= xDiff;
      y -= yDiff;

      if (x < 0 || Global.BattleXNum <= x || y < 0 || Global.BattleYNum <= y) {
        break;
      }

      BaseBlock block = this.Blocks.Find(t => t.BattlePosX == x && t.BattlePosY == y);
      // Empty cells are skipped without ending the walk, so blocks beyond a gap are still
      // included.
      if (block != null) {
        line.Add(block);
      }
    }

    return line;
  }

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
