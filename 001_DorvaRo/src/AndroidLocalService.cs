/*
 * Bridges local video queries and fly-screen device browsing to static methods on a Java class
 * through JavaObject. Most calls return nothing to the caller. Only DeleteFile,
 * GetFlyScreenCurrent and GetDeviceURL hand back a value from Java.
 */
using UnityEngine;
public sealed class AndroidLocalService : AndroidServiceBase, ILocalService
{
    private const string JavaClassName = "com.velnelor.mj.unity.UnityLocalBusiness";

    public AndroidLocalService() : base("com.velnelor.mj.unity.UnityLocalBusiness") 
    {
       
    }

    public bool DeleteFile(string path)
    {
        bool result;
        // Returns whatever Java reports for the deletion; the file is not touched from C#.
        result = JavaObject.CallStatic<bool>("deleteFile", path);
        return result;
    }

    public void GetVideoData()
    {
        JavaObject.CallStatic("getLocalVideoData");
    }


	public void GetVideoType (string videoPath)
	{
		JavaObject.CallStatic("getVideoType",videoPath);
	}



	public void GetFlyScreenData()
	{
		JavaObject.CallStatic ("getFlyScreenData");
	}
	
	public void GetFlyScreenType(string videoPath)
	{
		JavaObject.CallStatic ("getFlyScreenType",videoPath);
	}
	
	public void GetFlyScreenForward(string url)
	{
        DebugHelper.Log("xx,AndroidLocalService,GetFlyScreenForward");
		JavaObject.CallStatic ("forwardDir",url);
	}

	public void GetFlyScreenBack()
	{
        DebugHelper.Log("xx,AndroidLocalService,GetFlyScreenBack");
		JavaObject.CallStatic ("backDir");
	}
	
	public void InitFlyScreen()
	{
        DebugHelper.Log("xx,AndroidLocalService,InitFlyScreen");
        JavaObject.CallStatic("flyScreenInit");
	}
	
	public void FreshDevices()
	{
        DebugHelper.Log("xx,AndroidLocalService,FreshDevices");
		// FreshDevices first runs the same flyScreenInit call as InitFlyScreen and then asks for
		// the device list, in that order.
		InitFlyScreen ();
		JavaObject.CallStatic ("freshDevlistClick");
	}
	
	public void GetDeviceResources(string id,bool flag)
	{
        DebugHelper.Log("xx,AndroidLocalService,GetDeviceResources");
		// id and flag go to Java as given, and the resource list itself is not returned here.
		JavaObject.CallStatic ("getDeviceResourceList",id,flag);
	}

	public void CheckSokect (string ip)
	{
		// This is logged through Debug.LogError, unlike the DebugHelper.Log calls above.
		Debug.LogError ("CheckSokect");
		JavaObject.CallStatic ("checkSokect",ip);
	}

	public bool GetFlyScreenCurrent ()
	{
		bool result;
		result = JavaObject.CallStatic<bool>("getCurrentDirectory");
		return result;
	}


	public string GetDeviceURL ()
	{
		return JavaObject.CallStatic<string>("getDeviceURL");
	}
}
