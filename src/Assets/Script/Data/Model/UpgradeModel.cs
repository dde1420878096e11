/*
 * Plain holder for one settable integer, an upgrade number.
 */
namespace Assets.Script.Data.Model
{
    public class UpgradeModel
    {
        public int UpgradeNum
        {
            get;
            set;
        }
    }
}
