/*
 * Plays a fireball-style projectile spell from the origin block to the target. Init turns the
 * object toward the target and hides the tail. Run spawns a short-lived cast effect on the
 * origin's back component. It then tweens this object from the origin's position to the target's
 * over EffectTime, with an ease-in curve, after a PrepareTime delay. On arrival the fire point is
 * hidden, and the wound and hit sound happen only when AcceptEffect is true.
 */
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BigFirExpoEffectScript : BaseEffect
{

    [SerializeField]
    private GameObject Cast;

    [SerializeField]
    private GameObject FirePoint;

    [SerializeField]
    private GameObject TailPoint;

    [SerializeField]
    private GameObject Tail;

    [SerializeField]
    private AudioClip castClip;

    [SerializeField]
    private AudioClip effectClip;

    [SerializeField]
    private AudioClip hitClip;

    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        //设置火球方向
       var vector3 = target.transform.position - Origin.transform.position;
        // Turns about the z axis by the signed angle between the current right axis and the
        // origin-to-target vector, so the local right axis faces the target.
        transform.Rotate(new Vector3(0, 0, 1),
            AngleSigned(transform.right, vector3, new Vector3(0, 0, 1)));
        // The tail stays hidden through the PrepareTime delay so it does not show at the start
        // point before the projectile moves.
        Tail.SetActive(false);
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        var castEffect = GameObject.Instantiate(Cast);
        castEffect.transform.SetParent(Origin.BackComponent.transform);
        castEffect.transform.localPosition = new Vector3(0, 0, 0);
        castEffect.transform.localScale = new Vector3(1, 2, 0);
        AudioHelper.PlayOneShot(castEffect.AddComponent<AudioSource>(), castClip, 1f);
        // The cast effect is removed after one second, whatever EffectTime is.
        Destroy(castEffect.gameObject, 1f);

        transform.position = Origin.transform.position;
        LeanTween.value(this.gameObject, Origin.transform.position, Target.transform.position, EffectTime)
            .setOnUpdate((Vector3 pos) =>
            {
                // The activeSelf check makes the tail reveal and flight sound happen on the first
                // tween update only.
                if (!Tail.activeSelf)
                {
                    Tail.SetActive(true);
                    AudioHelper.PlayOneShot(Audio, effectClip, 1f);
                }
                transform.position = pos;

            }).setEaseInCirc().setOnComplete(() =>
            {
                // The fire point is hidden on arrival even when the hit is not accepted.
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
