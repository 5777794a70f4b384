namespace DorvaRo
{
    /// <summary>
    ///    相机AI ID
    /// </summary>
    class CamAID
    {
        /// <summary>
        /// 0 means no camera AI; the other values choose the camera by scene type.
        /// </summary>
        public const int CAM_NO = 0;

        /// <summary>
        ///    普通场景下的相机
        /// </summary>
        public const int CAM_NORMAL = 1;

        /// <summary>
        ///    策略游戏场景下的相机
        /// </summary>
        public const int CAM_SLG = 2;

        /// <summary>
        ///    RPG场景下的相机
        /// </summary>
        public const int CAM_RPG = 3;
    }
}
