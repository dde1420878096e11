using Assets.Script.Effect.WoundEffect;
using UnityEngine;

/// <summary>
/// Snaps to the target and is destroyed immediately when told to.
/// </summary>
public class HitBlueLoopEffectScript : BaseWoundEffect
{
    public override void Effect()
    {
        transform.position = Target.transform.position;
    }

    public override void DestorySelf()
    {
        Destroy(gameObject);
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
