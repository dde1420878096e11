namespace Assets.Script.Data.PlayerTemplate
{
    /// <summary>
    /// 矮人族初始数值
    /// </summary>
    public static class DwarfTemplate
    {
        /// <summary>
        /// 初始伤害
        /// </summary>
        public static int DamageOrigin = 5;
        /// <summary>
        /// 初始HP
        /// </summary>
        public static int HpOrigin = 80;
        /// <summary>
        /// 初始护盾上限
        /// </summary>
        public static int ShieldMaxOrigin = 25;
        /// <summary>
        /// 初始金币
        /// </summary>
        public static int CoinOrigin = 0;
        /// <summary>
        /// 初始开史诗的概率
        /// </summary>
        public static int EpicPercent = 1;
        /// <summary>
        /// 初始开稀有的概率
        /// </summary>
        public static int RarePercent = 5;
        /// <summary>
        /// 初始开史诗上限
        /// </summary>
        public static int EpicMax = 1;
        /// <summary>
        /// 初始开稀有上限
        /// </summary>
        public static int RareMax = 4;
        /// <summary>
        /// 普通方块初始解锁
        /// </summary>
        public static string[] NormalBlockOrigin = new string[] { "2-1","3-1","4-1","5-1"};

        /// <summary>
        /// 稀有方块初始解锁
        /// </summary>
        public static string[] RareBlockOrigin = new string[] { };

        /// <summary>
        /// 史诗方块初始解锁
        /// </summary>
        public static string[] EpicBlockOrigin = new string[] {  };

        /// <summary>
        /// 初始获取经验最小值
        /// </summary>
        public static int GetExpMin = 8;
    }
}
