/*
 * Turns a wound effect along the line from the origin block to the target, and removes it one
 * second after DestorySelf is called.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.WoundEffect;
using UnityEngine;

public class ImpactWoundEffectManager : BaseWoundEffect
{
    public override void Init(BaseBlock origin, BaseBlock target)
    {
        // Base Init must run first, because the rotation below reads the Origin property that it
        // sets.
        base.Init(origin, target);
        var t = target.transform.position - Origin.transform.position;
        transform.Rotate(new Vector3(0, 0, 1), CalculationHelper.AngleSigned(transform.right, t, new Vector3(0, 0, 1)));
    }

    public override void Effect()
    {
    }

    public override void DestorySelf()
    {
        Destroy(gameObject, 1);
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
