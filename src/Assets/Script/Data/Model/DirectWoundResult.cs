/*
 * Carries two outcome values: a death flag and a total damage amount.
 */
namespace Assets.Script.Data.Model
{
    public class DirectWoundResult
    {
        public DirectWoundResult()
        {

        }

        public bool IsDead { get; set; }
        public int TotalDamage { get; set; }
    }
}
