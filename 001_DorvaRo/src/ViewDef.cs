/// <summary>
/// View names passed to UIManager.OpenView (the prefab name) or as the mode of PicturePlayView.
/// Each value equals its name except the picture modes, which match GlobalUIVariables.
/// </summary>
public class ViewDef
{
    public const string UserInformationView = "UserInformationView";
    public const string PicturePlayView_Normal = GlobalUIVariables.PicturePlayViewNormal;
    public const string PicturePlayView_Roaming = GlobalUIVariables.PicturePlayViewRoaming;
}
