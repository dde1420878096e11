using Assets.Script.Effect.WoundEffect;
using UnityEngine;

/// <summary>
/// Snaps to the target and lingers one second after DestorySelf.
/// </summary>
public class HitWhite4Manager : BaseWoundEffect
{
    public override void Effect()
    {
        transform.position = Target.transform.position;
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
