using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Effect.WoundEffect;
using UnityEngine;

/// <summary>
/// Moves onto the target when the effect fires, not at Init.
/// </summary>
public class FireWoundScript : BaseWoundEffect
{
    public override void Effect()
    {
        transform.position = Target.transform.position;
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
