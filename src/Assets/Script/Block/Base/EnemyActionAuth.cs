namespace Assets.Script.Block.Base
{
    /// <summary>
    /// What a (frozen or stunned) enemy may do on its turn: everything, nothing, or only attack.
    /// </summary>
    public enum EnemyActionAuth
    {
        AllActionGreen,
        AllStop,
        OnlyAttack
    }
}
