/*
 * Plays a fireball spell from the origin block to the target. Init turns the object toward the
 * target. Run spawns an aura with the cast sound on the origin's back component and removes it
 * after one second. It then hides this object and tweens it from the origin's position to the
 * target's after PrepareTime, over EffectTime, with an ease-in curve. The first tween update shows
 * it again. On arrival the fire point is hidden, and the wound and hit sound happen only when
 * AcceptEffect is true.
 */
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FireBallEffectScript : BaseEffect
{
    [SerializeField]
    private GameObject Aura;

    [SerializeField]
    private GameObject FirePoint;

    [SerializeField]
    private AudioClip effectClip;
    [SerializeField]
    private AudioClip hitClip;

    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        //设置火球方向
        var vector3 = target.transform.position - Origin.transform.position;
        // Turns about the z axis by the signed angle from the current right axis to the
        // origin-to-target vector, so the local right axis faces the target.
        transform.Rotate(new Vector3(0, 0, 1),
            AngleSigned(transform.right, vector3, new Vector3(0, 0, 1)));
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        var castEffect = GameObject.Instantiate(Aura);
        castEffect.transform.SetParent(Origin.BackComponent.transform);
        castEffect.transform.localPosition = new Vector3(0, 0, 0);
        castEffect.transform.localScale = new Vector3(1, 2, 0);
        // The sound plays on an AudioSource added to the aura, so it ends when the aura is
        // destroyed one second later.
        AudioHelper.PlayOneShot(castEffect.AddComponent<AudioSource>(), effectClip, 1f);
        Destroy(castEffect.gameObject, 1f);

        transform.position = Origin.transform.position;
        // The fireball stays hidden through the PrepareTime delay instead of sitting visible at
        // the origin.
        gameObject.SetActive(false);
        LeanTween.value(this.gameObject, Origin.transform.position, Target.transform.position, EffectTime)
            .setOnUpdate((Vector3 pos) =>
            {
                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }
                transform.position = pos;

            }).setEaseInCirc().setOnComplete(() =>
            {
                // The fire point is hidden on arrival whether or not the hit is accepted.
                FirePoint.SetActive(false);
                if (AcceptEffect)
                {
                    RunWound();
                    AudioHelper.PlayOneShot(Audio, hitClip, 1f);

                }

            })
            .setDelay(PrepareTime);

    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
