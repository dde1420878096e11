/*
 * Plays a charge attack in which the origin block itself flies at the target and back, using two
 * LeanTween tweens queued in Run. The effect is parented to the origin so its trail moves with it.
 * The charge starts after PrepareTime and lasts EffectTime, and its completion spawns the impact
 * puff, plays the hit sound and applies the wound when AcceptEffect is set. The return spline
 * starts at PrepareTime + EffectTime and runs for AfterTime.
 */
using UnityEngine;



using Assets.Script.Common;

using Assets.Script.Effect.MainEffect;



public class BatChargeEffectScript : BaseEffect {

    [SerializeField] ParticleSystem trailPs;

    [SerializeField] AudioClip impactClip, flyClip;

    [SerializeField] GameObject impactPSPrefab;



    public override void Run(bool AcceptEffect, WoundResultType resultType) {

        Vector3 originpos = Origin.transform.position;

        Vector3 targetpos = TransformHelper.Shift(Target.transform.position, 0.5f, 0.5f);

        // The puff point sits halfway between the shifted approach point and the target's centre,
        // so it shows just short of where the bat stops.
        Vector3 woundPos = BlockHelper.GetBetweenPointByPercent(targetpos, Target.transform.position, 0.5f);

        Origin.ReadyMove();

        transform.SetParent(Origin.transform);

        transform.localPosition = Vector3.zero;

        TransformHelper.Aim(transform, targetpos);

        trailPs.Play();

        LeanTween.move(Origin.gameObject, targetpos, EffectTime).setEaseInExpo().setOnComplete(() => {

            trailPs.Stop();

            GameObject puff = Instantiate(impactPSPrefab);

            puff.transform.position = woundPos;

            Destroy(puff, 1f);

            AudioHelper.PlayOneShot(Audio, impactClip, 1f);

            if (AcceptEffect)
                RunWound();

        }).setDelay(PrepareTime);//來割你

        Vector3[] spaceshipPath = new Vector3[5] { Target.transform.position, targetpos, TransformHelper.Shift(originpos,1,1), originpos, originpos };

        LeanTween.moveSpline(Origin.gameObject, spaceshipPath, AfterTime).setDelay(PrepareTime + EffectTime).setOnStart(() => {

            AudioHelper.PlayOneShot(Audio, flyClip, 1f);

        }).setOnComplete(() => {

            AudioHelper.Stop(Audio);

        }); //蝙蝠飛回

    }

    // Use this for initialization

    void Start() {



    }



    // Update is called once per frame

    void Update() {



    }

}
