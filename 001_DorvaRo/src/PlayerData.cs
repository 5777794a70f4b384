/// <summary>
/// Static holders for a head-control flag and the current skin index.
/// </summary>
public class PlayerData
{
    public static bool HeadControl;

    public static int CurrentSkinIndex = 0;
}
