using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.WoundEffect;
using UnityEngine;

/// <summary>
/// Effect places itself on the target at Init and adds nothing in Effect.
/// </summary>
public class BloodExplosionScript : BaseWoundEffect
{
    public override void Init(BaseBlock origin, BaseBlock target)
    {
        base.Init(origin, target);
        transform.position = target.transform.position;
    }

    public override void Effect()
    {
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
