/// <summary>
/// Names of views opened with App.UIMgr.OpenView.
/// </summary>
public static class UIViewName
{
    public const string ListView = "ListView";
    public const string PanoramaPictureDetailView = "PanoramaPictureDetailView";
    public const string PanoramaRoamDetailView = "PanoramaRoamDetailView";
}
