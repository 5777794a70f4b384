/// <summary>
/// Forwards user calls to static methods of one Java class. CheckUserPayed and Pay pass their
/// arguments in order and read no result back. GetUserAccountData parses the returned JSON into
/// UserAccountData, or returns null for an empty string. The Java object is created lazily by the
/// base class on the first call.
/// </summary>
public sealed class AndroidUserService : AndroidServiceBase, IUserService
{

    private const string JavaClassName = "com.velnelor.mj.unity.UnityUserBusiness";

    public AndroidUserService()
        : base(JavaClassName)
    {
        DebugHelper.Log("zl:Create AndroidUserSevice object!");
    }

    public bool CheckUserLogin()
    {
        return JavaObject.CallStatic<bool>("isUserLogin");
    }

    public void CheckUserPayed(int type,string id)
    {
        JavaObject.CallStatic("checkIfPayed",type, id);
    }

    public UserAccountData GetUserAccountData()
    {
        string json = JavaObject.CallStatic<string>("getUserInfoJo");
        if(string.IsNullOrEmpty(json))
        {
            return null;
        }
        UserAccountData data = JsonFx.Json.JsonReader.Deserialize<UserAccountData>(json);
        return data;
    }

    public void Pay(int resourceType, string resourceID, string resourceTitle, int paymentType, float paymentCount)
    {
        JavaObject.CallStatic("gotoPay", resourceType, resourceID, resourceTitle, paymentType, paymentCount);
    }
}
