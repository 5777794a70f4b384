/// <summary>
/// Numbers shared with the server and with the Android side.
/// </summary>
public static class BasicConstant
{
    /// <summary>
    /// Item types of the home tiles that open a list rather than a detail page (HomeDetailsView);
    /// they are list types of GlobalContentype.
    /// </summary>
    public enum NavType
    {
        AppRanking = 10,
        GameRanking = 11,
        ThyStraBook = 14,
    }

    /// <summary>
    /// Sub type sent with the horizontal-version data (ViewInfo.SetHorizonalVersionData). LOCAL is
    /// the local page sub type 3 (HomeLocalViewAction passes the literal 3).
    /// </summary>
    public enum BasicPageType
    {
        DETAIL = 0,
        LOCAL = (int)GlobalContentSubtype.UserOwnLocal,
        COMPLETE = (int)GlobalContentSubtype.UserOwnLocal_Download,
    }
}
