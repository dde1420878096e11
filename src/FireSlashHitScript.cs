using Assets.Script.Effect.WoundEffect;

/// <summary>
/// Moves onto the target when the effect fires.
/// </summary>
public class FireSlashHitScript : BaseWoundEffect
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
