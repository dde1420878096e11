/*
 * Run moves the effect onto the caster and plays the ring particle system, with no timed steps or
 * changes to blocks.
 */
using UnityEngine;

public class GhostShiftEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    public ParticleSystem ringPs;
    public override void Run(bool AcceptEffect, Assets.Script.Common.WoundResultType resultType)
    {
        transform.position = Origin.transform.position;
        ringPs.Play();
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
