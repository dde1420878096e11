/*
 * Moves the hit onto the target and turns it about z by the angle CalculationHelper.AngleSigned
 * gives between its right axis and the origin-to-target direction.
 */
using Assets.Script.Common;
using Assets.Script.Effect.WoundEffect;
using UnityEngine;

public class PosionHitScript : BaseWoundEffect
{
    public override void Effect()
    {
        transform.position = Target.transform.position;
        var t = Target.transform.position - Origin.transform.position;
        transform.Rotate(new Vector3(0, 0, 1), CalculationHelper.AngleSigned(transform.right, t, new Vector3(0, 0, 1)));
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
