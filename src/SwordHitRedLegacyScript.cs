using Assets.Script.Effect.WoundEffect;
using UnityEngine;

public class SwordHitRedLegacyScript : BaseWoundEffect
{
    public override void Effect()
    {
        transform.position = Target.transform.position;
    }

    public override void DestorySelf()
    {
        DestroyObject(gameObject, 1);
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
