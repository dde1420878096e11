/*
 * Places the effect at the caster, plays the howl sound and both particle systems, and gives the
 * caster a new instance of the gaze buff initialised with Battle_Manager.Blocks and the caster
 * itself.
 */
using UnityEngine;
using Assets.Script.Buff;
using Assets.Script.Common;

public class WolfDeathGazeEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    public AudioClip wolfLoudClip;
    public ParticleSystem wolfPs;
    public ParticleSystem ringPs;
    public BuffBase gazeBuffPrefab;
    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        transform.position = Origin.transform.position;
        AudioHelper.PlayOneShot(Audio,wolfLoudClip,1);
        ringPs.Play();
        wolfPs.Play();
        var buff = GameObject.Instantiate(gazeBuffPrefab).GetComponent<BuffBase>();
        buff.Init(0,Battle_Manager.Blocks,Origin,99);
        Origin.AddBuff(buff);
    }
    void Start()
    {

    }

    void Update()
    {

    }
}
