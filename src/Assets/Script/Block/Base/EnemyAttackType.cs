namespace Assets.Script.Block.Base
{
    /// <summary>
    /// How an enemy attacks when its turn comes: at once, or after a turn of charging.
    /// </summary>
    public enum EnemyAttackType
    {
        ImmediatelyAttack,
        Charging
    }
}
