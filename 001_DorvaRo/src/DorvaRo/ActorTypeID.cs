namespace DorvaRo   
{
    /// <summary>
    /// Actor type codes: 0 means no type, and RPG actors use 300 to 302.
    /// </summary>
    class ActorTypeID
    {
        public const int AT_NONE = 0;


        /// <summary>
        ///    RPG世界的玩家角色  目前是主角
        /// </summary>
        public const int AT_RPG_PLAYER = 300;

        /// <summary>
        ///    RPG世界的怪物角色
        /// </summary>
        public const int AT_RPG_MONSTER = 301;

        /// <summary>
        ///    RPG世界的英雄角色
        /// </summary>
        public const int AT_RPG_HERO = 302;
    }
}
