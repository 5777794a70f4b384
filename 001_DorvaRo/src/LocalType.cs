/// <summary>
/// Tab of the local media page. The int is stored as the view's sub type and compared with the
/// client sub type that opens the page (MainLocalLeftViewAction), so the tabs reached from outside
/// carry those sub types; unknown values fall back to local.
/// </summary>
public enum LocalType
{
    local = (int)GlobalContentSubtype.UserOwnLocal,
    download = (int)GlobalContentSubtype.UserOwnLocal_Download,
    fly = (int)GlobalContentSubtype.ComputerFeiping,
    downloaded = 6,
}
