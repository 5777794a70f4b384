/*
 * Draws the gaze cursor as a 3D overlay for the left and right eye through the Mojing SDK each
 * frame, switching between a click texture and a waiting texture.
 */
using UnityEngine;
using DorvaRo;

/// <summary>
/// 承载头控片，显示头控等待图片
/// </summary>
public class CenterOverlay : MonoBehaviour
{
    public Texture click;
    public Texture waiting;

    public Camera LCamera;
    public Camera RCamera;


    /// <summary>
    /// 中心点的UV坐标
    /// </summary>
    public Transform CenterPointer;

    static int _texClickID = 0;
    static int _texWaitingID;
    static int _texCurrentID;

    void Start()
    {

    }
    void OnEnable()
    {
        // Native texture pointers are stored as int ids when enabled, and the current id starts as
        // the click texture.
        _texClickID = (int)click.GetNativeTexturePtr();
        _texWaitingID = (int)waiting.GetNativeTexturePtr();
        _texCurrentID = _texClickID;
        Mojing.SDK.NeedDistortion = true;
    }

    /// <summary>
    /// Static, so callers can switch the drawn texture without a reference to the instance.
    /// </summary>
    public static void ChangeWait ()
    {
        _texCurrentID = _texWaitingID;
    }
    public static void ChangeClick()
    {
        _texCurrentID = _texClickID;
    }
    void Update()
    {
        DrawOverlay();
    }

    void DrawOverlay()
    {

        //获取眼睛与中心指针的距离。

        if (Mojing.SDK.NeedDistortion)
        {
            // Layers 1 and 2 are drawn 0.04 wide and high, each at the distance from that eye's
            // camera to CenterPointer.
            MojingSDK.Unity_SetOverlay3D(1, _texCurrentID, 0.04f, 0.04f, Vector3.Distance(LCamera.transform.position, CenterPointer.position));

            MojingSDK.Unity_SetOverlay3D(2, _texCurrentID, 0.04f, 0.04f, Vector3.Distance(RCamera.transform.position, CenterPointer.position));
        }

    }

}
