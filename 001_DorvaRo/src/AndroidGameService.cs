
/// <summary>
/// Checks whether an app with a given package name is installed and launches one by package name,
/// each through a single static call on a Java class via JavaObject.
/// </summary>
public sealed class AndroidGameService : AndroidServiceBase, IGameService
{
    private const string JavaClassName = "com.velnelor.mj.unity.UnityGameBusiness";

    public AndroidGameService() : base("com.velnelor.mj.unity.UnityGameBusiness") 
    {
    }

    public bool GetApplicationInstalledByPackageName(string packageName)
    {
        bool installed;
        installed = JavaObject.CallStatic<bool>("apkHasInstalled", packageName);
        return installed;
    }
    
    public void StartApplication(string packageName)
    {
        JavaObject.CallStatic("startPlayApk", packageName);
    }
}
