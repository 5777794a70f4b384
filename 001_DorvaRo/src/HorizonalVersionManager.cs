/// <summary>
/// Page types of the landscape (horizontal) version, compared with HorizonalVersionData.type.
/// HomePageView is 0, the type the play views record (SetHorizonalVersionData(0, 0, ...)), so
/// UIManager.GetHorizonalVersionData skips them; Special (client list pages, type -1 subType 1) and
/// KaiXinMaiView are handed on as the home page. Special and KaiXinMaiView only need to differ from
/// the content types (GlobalContentype, -1 to 14).
/// </summary>
public static class HorizonalVersionManager
{
    public enum PageType
    {
        HomePageView = 0,
        Special = 100,
        KaiXinMaiView = 101,
    }
}
