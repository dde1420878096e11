/*
 * Plays a three-cannon barrage in which each barrel fires ten bullets at the target. Init puts the
 * effect on the origin, makes the cannons clear, and aims the whole effect and then each barrel at
 * the target. Run, when IsFirst is set, lengthens PrepareTime by two seconds and shows a shock
 * text before starting Cast. Cast fades the cannons in, plays the charge particles and waits
 * PrepareTime. It then starts one shot coroutine per barrel in parallel and fades the cannons out
 * after EffectTime. Each bullet calls RunWound and DirectWound on the game's PlayerInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Common;
using Assets.Script.Main;
using Assets.Script.Block.Base;

public class RafflesiaComboEffectScript : BaseEffect {
  /// <summary>
  /// When true, Run adds two seconds to PrepareTime; the change stays on this instance, so each
  /// further Run on it adds two more.
  /// </summary>
  public bool IsFirst;

  [SerializeField]
  private int damage = 2;

  [SerializeField]
  private GameObject main1;

  [SerializeField]
  private GameObject main2;

  [SerializeField]
  private GameObject main3;

  [SerializeField]
  private SpriteRenderer cannon1;

  [SerializeField]
  private SpriteRenderer cannon2;

  [SerializeField]
  private SpriteRenderer cannon3;

  [SerializeField]
  private ParticleSystem charge1;

  [SerializeField]
  private ParticleSystem charge2;

  [SerializeField]
  private ParticleSystem charge3;

  [SerializeField]
  private ParticleSystem shot1;

  [SerializeField]
  private ParticleSystem shot2;

  [SerializeField]
  private ParticleSystem shot3;

  [SerializeField]
  private GameObject bulletPrefab;

  [SerializeField]
  private AudioClip cannonChargeClip;

  [SerializeField]
  private AudioClip fireClip;

  [SerializeField]
  private AudioClip hitClip;

  public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks) {
    base.Init(origin, target, blocks);
    transform.position = Origin.transform.position;

    cannon1.color = new Color(1, 1, 1, 0);
    cannon2.color = new Color(1, 1, 1, 0);
    cannon3.color = new Color(1, 1, 1, 0);

    Vector3 direction = target.transform.position - Origin.transform.position;
    // The root is turned first, then each barrel is turned by the angle left between its own
    // facing and the target, so barrels set off from the root still point at the target.
    this.transform.Rotate(new Vector3(0, 0, 1), AngleSigned(this.transform.right, direction, new Vector3(0, 0, 1)));

    Vector3 direction2 = target.transform.position - main1.transform.position;
    this.main1.transform.Rotate(new Vector3(0, 0, 1), AngleSigned(main1.transform.right, direction2, new Vector3(0, 0, 1)));

    Vector3 direction3 = target.transform.position - main2.transform.position;
    this.main2.transform.Rotate(new Vector3(0, 0, 1), AngleSigned(main2.transform.right, direction3, new Vector3(0, 0, 1)));

    Vector3 direction4 = target.transform.position - main3.transform.position;
    this.main3.transform.Rotate(new Vector3(0, 0, 1), AngleSigned(main3.transform.right, direction4, new Vector3(0, 0, 1)));
  }

  public override void Run(bool AcceptEffect, WoundResultType resultType) {
    if (IsFirst) {
      PrepareTime += 2F;

      // The text offset is 3 when the origin's grid x is 2 or less and -3 otherwise; e.g. x 1
      // gives 3, x 4 gives -3.
      int direction = -3;
      if (Origin.BattlePos.x <= 2) {
        direction = 3;
      } else {
        direction = -3;
      }

      Origin.Battle_Manager.ShowShockText("剧毒大王连射", ForceType.CurseForce, direction);
    }

    StartCoroutine(Cast(AcceptEffect, resultType));
  }

  IEnumerator Cast(bool AcceptEffect, WoundResultType resultType) {
    AudioHelper.PlayOneShot(Audio, cannonChargeClip, 1F);

    LeanTween.value(
      cannon1.gameObject,
      new Color(1, 1, 1, 0),
      new Color(1, 1, 1, 1),
      0.1F
    ).setOnUpdate(
      (Color val) => {
        cannon1.color = val;
        cannon2.color = val;
        cannon3.color = val;
      }
    ).setOnComplete(() => {
      charge1.Play();
      charge2.Play();
      charge3.Play();
    });

    yield return new WaitForSeconds(PrepareTime);
    // The charge particle objects go EffectTime / 10 after the wait, around the time the first
    // bullets leave.
    Destroy(charge1.gameObject, EffectTime / 10);
    Destroy(charge2.gameObject, EffectTime / 10);
    Destroy(charge3.gameObject, EffectTime / 10);
    // Stopping the shared source ends the charge sound; the shots play their sounds on each
    // barrel's own AudioSource instead.
    AudioHelper.Stop(Audio);
    StartCoroutine(shot(main1, cannon1.gameObject, shot1));
    StartCoroutine(shot(main2, cannon2.gameObject, shot2));
    StartCoroutine(shot(main3, cannon3.gameObject, shot3));

    // The ten shot gaps add up on average to EffectTime - 0.5, so most bullets have landed, after
    // their 0.3 s flight, before this fade starts.
    yield return new WaitForSeconds(EffectTime);

    LeanTween.value(
      cannon1.gameObject,
      new Color(1, 1, 1, 1),
      new Color(1, 1, 1, 0),
      AfterTime
    ).setOnUpdate(
      (Color val) => {
        cannon1.color = val;
        cannon2.color = val;
        cannon3.color = val;
      }
    );
  }

  IEnumerator shot(GameObject main, GameObject cannon, ParticleSystem shotps) {
    AudioSource audio = main.GetComponent<AudioSource>();
    // Each gap is drawn within 0.05 of the mean gap; e.g. EffectTime 2 gives a mean of 0.15 s and
    // gaps from 0.1 to 0.2 s.
    float time = (EffectTime - 0.5F) / 10f;
    float min = time - 0.05F;
    float max = time + 0.05F;
    for (int i = 0; i < 10; i++) {
      yield return new WaitForSeconds(Random.Range(min, max));

      GameObject bullet = Instantiate(bulletPrefab);
      bullet.transform.position = main.transform.position;

      // Each bullet lands at a random point within half a unit of the target on both axes.
      float xd = Random.Range(-0.5F, 0.5F);
      float yd = Random.Range(-0.5F, 0.5F);
      Vector2 pos = new Vector2(Target.transform.position.x + xd, Target.transform.position.y + yd);

      AudioHelper.PlayOneShot(audio, fireClip, 1F);
      // The barrel kicks back 0.5 along its local x and returns over 0.1 s as recoil.
      LeanTween.moveLocalX(cannon, -0.5F, 0.05F).setOnComplete(() => {
        LeanTween.moveLocalX(cannon, 0F, 0.1F);
      });

      LeanTween.move(bullet, pos, 0.3F).setOnComplete(() => {
        // Every bullet does this regardless of AcceptEffect; acceptance for the direct damage
        // comes from GetWoundStatus instead.
        RunWound();
        WoundResultType wrt = WoundResultType.Normal;
        bool IsAccept = GameManager.Instance.PlayerInfo.GetWoundStatus(out wrt);
        GameManager.Instance.PlayerInfo.DirectWound((Origin as BaseBlock) as EnemyBaseBlock, Origin.Battle_Manager.Player, IsAccept, wrt, damage);
        Destroy(bullet);

        AudioHelper.PlayOneShot(audio, hitClip, 1F);
      });
      shotps.Play();
    }

  }

  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
