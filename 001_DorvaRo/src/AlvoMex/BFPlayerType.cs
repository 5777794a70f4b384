namespace AlvoMex
{
    /// <summary>
    /// Decoder of the device player. The value is the factory type passed to
    /// PlayerWithoutSurfaceFactory.createPlayer (GPU 1, CPU 2, GPU+ 3); the decode menu casts its
    /// nodes 1..3 to it and play history stores it as an int.
    /// </summary>
    public enum BFPlayerType
    {
        GPU_PLAYER = 1,
        CPU_PLAYER = 2,
        GPU_PLUS_PLAYER = 3,
    }

    /// <summary>
    /// Which side of the screen follows the other when a video is fitted.
    /// </summary>
    public enum MEDIA_SCALE
    {
        SCALE_X_TO_Y,
        SCALE_Y_TO_X,
    }
}
