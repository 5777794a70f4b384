/*
 * Gives access to the Mojing VR head, its left and right eye cameras and the glasses model in use.
 * The first read of Instance finds the head in the scene and stores each eye camera and that
 * camera's culling mask in static fields. It then finds the manager itself.
 * CameraCullingMaskNothing and CameraCullingMaskDefault use those cameras, so Instance must have
 * been read before either is called. On resume the glasses key is read again; if it changed, the
 * glasses JSON is parsed and its three IDs are stored for IsMojing5Glasses.
 */
using UnityEngine;
using JsonFx.Json;
using static Services;

/// <summary>
/// 头盔控制器 
/// </summary>
public class BFMJVRHeadManager : MonoBehaviour
{
    public static BFMJVRHeadManager Instance
    {
        get
        {
            // The lookup runs only while _instance is null, so the eye cameras and their masks are
            // captured once, on first access. A mask changed later is not taken as the default.
            if (_instance == null)
            {
                _mojingVRHead = FindObjectOfType<MojingVRHead>();
                MojingEye[] eyes = _mojingVRHead.GetComponentsInChildren<MojingEye>();
                foreach (MojingEye eye in eyes)
                {
                    // An eye that is neither left nor right is skipped. If several eyes share a
                    // side, the last one found is kept.
                    if (eye.eye == Mojing.Eye.Left)
                    {
                        _leftCamera = eye.GetComponent<Camera>();
                        _leftCameraCullingMask = _leftCamera.cullingMask;
                    }
                    if (eye.eye == Mojing.Eye.Right)
                    {
                        _rightCamera = eye.GetComponent<Camera>();
                        _rightCameraCullingMask = _rightCamera.cullingMask;
                    }
                }
                _instance = FindObjectOfType<BFMJVRHeadManager>();
            }
            return _instance;
        }
    }
    private static BFMJVRHeadManager _instance;

    /// <summary>
    /// Mojing原始头盔对象!
    /// </summary>
    public MojingVRHead BFMJVRHead
    {
        get { return _mojingVRHead; }
    }
    private static MojingVRHead _mojingVRHead;

    public Camera LeftCamera
    {
        get
        {
            return _leftCamera;
        }
    }
    private static Camera _leftCamera;

    public Camera RightCamera
    {
        get
        {
            return _rightCamera;
        }
    }
    private static Camera _rightCamera;

    private static int _leftCameraCullingMask;
    private static int _rightCameraCullingMask;

    public void CameraCullingMaskNothing()
    {
        // A culling mask of 0 culls every layer, so both eyes draw nothing until
        // CameraCullingMaskDefault puts back the masks saved when Instance was first read.
        _leftCamera.cullingMask = 0;
        _rightCamera.cullingMask = 0;
    }
    public void CameraCullingMaskDefault()
    {
        _leftCamera.cullingMask = _leftCameraCullingMask;
        _rightCamera.cullingMask = _rightCameraCullingMask;
    }

    #region 处理眼镜资料
    private class JsonGlasses
    {
        public string ClassName;
        public string ReleaseDate;
        public JsonGlassesInfo Manufacturer;
        public JsonGlassesInfo Product;
        public JsonGlassesInfo Glass;
    }
    private class JsonGlassesInfo
    {
        public string URL;
        public int ID;
        public string Display;
    }

    private static string _curGlassKey;
    private static int _manufId;
    private static int _curGlassId;
    private static int _produId;
    void OnApplicationPause( bool status)
    {
        // Only resume (status false) does anything. _curGlassKey starts as null, so the first
        // resume with a non-null key counts as a change and fills the IDs.
        if (status == true)
        {

        }
        else
        {
            // The key is written into Mojing.SDK on every resume, even when it has not changed.
            Mojing.SDK.GlassesKey = PublicService.GetGlassesKey();
            if (Mojing.SDK.GlassesKey.Equals(_curGlassKey) == false)
            {
                _curGlassKey = Mojing.SDK.GlassesKey;
                OnGlassKeyChange();
                bool isMojing5 = IsMojing5Glasses();
                DebugHelper.Log(">>IsGlass5 " + isMojing5);
            }
        }
    }

    /// <summary>
    /// 是否魔镜5代眼镜
    /// </summary>
    /// <returns></returns>
    public bool IsMojing5Glasses()
    {
        DebugHelper.Log(string.Format(">>IsGlass5 curId: {0}/{1}/{2}",
            _manufId, _produId, _curGlassId));
        // True only when all three IDs stored by OnGlassKeyChange equal these values. Before any
        // key change they are all 0, so this returns false.
        return _manufId == 1 && _produId == 8 && _curGlassId == 16;
    }

    private void OnGlassKeyChange()
    {
        DebugHelper.Log(">>IsGlass5 == cur key: " + Mojing.SDK.GlassesKey);
        // The description is requested with the language argument "zh". Its Manufacturer, Product
        // and Glass objects fill the JsonGlasses fields of the same names.
        string json = MojingSDK.GetGlassInfo(Mojing.SDK.GlassesKey, "zh");
#pragma warning disable 618
        JsonGlasses jGlasses = JsonReader.Deserialize<JsonGlasses>(json);
#pragma warning restore 618
        _manufId = jGlasses.Manufacturer.ID;
        _produId = jGlasses.Product.ID;
        _curGlassId = jGlasses.Glass.ID;


    }
    #endregion
}
