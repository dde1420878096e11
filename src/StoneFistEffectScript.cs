/*
 * Drops a stone fist onto a point offset from the target, with camera shake, particles and a hit
 * sound. Run fades the fist in over PrepareTime, then lowers it from local y 2 to 0.7 over
 * EffectTime, and fades it out over AfterTime. The cast coroutine times the impact on its own, 0.8
 * × EffectTime after Run.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



using Assets.Script.Common;

using Assets.Script.Main;

using Assets.Script.Effect.MainEffect;



public class StoneFistEffectScript : BaseEffect {

    [SerializeField] SpriteRenderer fistSprite;

    [SerializeField] GameObject fist;

    [SerializeField] ParticleSystem hitPS;

    [SerializeField] AudioClip hitClip;



    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks) {

        base.Init(origin, target, blocks);

        transform.position = TransformHelper.Shift(Target.transform.position, 0.5f, 0.5f);

        AnimationHelper.Hide(fistSprite);

    }

    public override void Run(bool AcceptEffect, WoundResultType resultType) {

        AnimationHelper.Show(fistSprite, PrepareTime, 0f, 1f);

        fist.transform.localPosition = new Vector3(0f, 2f, 0f);

        LeanTween.moveLocalY(fist, 0.7f, EffectTime).setEaseInOutSine().setDelay(PrepareTime).setOnComplete(() => {

            AnimationHelper.Hide(fistSprite, AfterTime, 0.1f, 0f);

        });

        StartCoroutine(cast());

    }

    IEnumerator cast() {

        yield return new WaitForSeconds(EffectTime * 0.8f);

        // The shake runs for 0.1 s and then fades out over 0.1 s; the local is dropped once the
        // fade has started.
        EZCameraShake.CameraShakeInstance shake = EZCameraShake.CameraShaker.Instance.StartShake(1f, 14f, 0.1f, new Vector3(1f, 1f, 1f), Vector3.one);

        hitPS.Play();

        AudioHelper.PlayOneShot(Audio, hitClip, 1f);

        yield return new WaitForSeconds(0.1f);

        shake.StartFadeOut(0.1f);

        shake = null;

    }

    // Use this for initialization

    void Start () {

		

	}

	

	// Update is called once per frame

	void Update () {

		

	}

}
