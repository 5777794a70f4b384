namespace DorvaRo
{
    /// <summary>
    /// 功能系统ID
    /// </summary>
    public class SubSysModID
    {
        /// <summary>
        /// 0 means no subsystem. Values 1 to 5 select statistics, quests, NPC dialogue, trade and
        /// other players' info.
        /// </summary>
        public const int MOD_NO = 0;

        /// <summary>
        /// 统计系统
        /// </summary>
        public const int MOD_STATISTIC = 1;

        /// <summary>
        /// 任务功能
        /// </summary>
        public const int MOD_QUEST = 2;

        /// <summary>
        /// NPC对话
        /// </summary>
        public const int MOD_GOSSIP = 3;

        /// <summary>
        /// 交易
        /// </summary>
        public const int MOD_TRADE = 4;

        /// <summary>
        /// 其他玩家的信息
        /// </summary>
        public const int MOD_USER_INFO = 5;
    }
}
