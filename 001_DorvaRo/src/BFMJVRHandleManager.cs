/*
 * Steers the main VR camera from a gamepad stick when only handle input is active, and keeps the
 * camera within a cone around the tracked head. Start caches scene objects. ResetFov switches the
 * input view between a head-attached layout and a joystick layout and sets the clamp angle. Each
 * frame Update reads the stick, writes the turned rotation to the camera, and lets ProcessBorder
 * pull it back inside the cone and store it as startRot, so the next frame's step builds on it.
 * StartMove, ResetPos and MethodTest hold a second, timed and accelerating move driven by a
 * direction code.
 */
using UnityEngine;
using DorvaRo;
using MojingSample.CrossPlatformInput;

public class BFMJVRHandleManager : MonoBehaviour
{

    static BFMJVRHandleManager _instance;

    /// <summary>
    /// Looks the component up in the scene on first use and caches it; the result is null while no
    /// such component exists.
    /// </summary>
    public static BFMJVRHandleManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<BFMJVRHandleManager>();
            return _instance;
        }
    }

    Transform vrHeadTrans;

    RectTransform _dotSprite;

    ResetFollow resetFollow;

    Transform _head;
    GameObject inputView;
    Transform inputTrans;

    /// <summary>
    /// Largest allowed angle, in degrees, between camera and head on each of pitch and yaw. Only
    /// ResetFov(true) sets it, so it is 0 until then.
    /// </summary>
    float rotOffset;

    /// <summary>
    /// Each lookup here throws if its object is missing. The scene must hold a MojingVRHead with an
    /// InputCanvas child, and a HeadCtrl object with head, GALVETIXInputView, Container/click and
    /// Container/ResetGyro below it. The input canvas starts hidden until ResetFov(true).
    /// </summary>
    void Start()
    {
        MojingVRHead vrHead = FindObjectOfType<MojingVRHead>();
        vrHeadTrans = vrHead.transform;

        GameObject _headObj = GameObject.Find("HeadCtrl").gameObject;

        _head = _headObj.transform.Find("head");
        inputView = _head.FindChild("GALVETIXInputView").gameObject;
        GameObject ctrl = _head.Find("Container/click").gameObject;
        _dotSprite = ctrl.GetComponent<RectTransform>();


        GameObject obj = _head.Find("Container/ResetGyro").gameObject;
        resetFollow = obj.GetComponent<ResetFollow>();

        GameObject go_main_canvas = GameObject.Find("MainCanvas");

        inputTrans = vrHeadTrans.FindChild("InputCanvas");
        inputTrans.gameObject.SetActive(false);

    }

    /// <summary>
    /// Camera rotation in Euler degrees, with roll folded into yaw, to which each stick step or
    /// timed move is added.
    /// </summary>
    Vector3 startRot = Vector3.zero;


    /// <summary>
    /// Degrees per second: the stick turn rate in ResetDir and the starting speed of the timed
    /// move.
    /// </summary>
    float startSpeed = 20;

    float accelerateSpeed = 2.5f; // 加速度

    /// <summary>
    /// Time the timed move began; ProcessBorder resets it whenever it clamps.
    /// </summary>
    float startTime;


    /// <summary>
    /// Target camera rotation computed by ResetDir or ResetPos; Update applies it only while init
    /// is true.
    /// </summary>
    Vector3 rot = Vector3.zero;
    /// <summary>
    /// Direction code for ResetPos: 0 left, 1 right, 2 down, 3 up; any other value gives no
    /// movement.
    /// </summary>
    int dir = -1;
    /// <summary>
    /// Snapshots the current camera rotation and time, then records the direction code read by
    /// ResetPos and MethodTest.
    /// </summary>
    public void StartMove(int dir)
    {
        InitGameHandleInput();
        this.dir = dir;
    }
    /// <summary>
    /// Clears init so Update stops writing rot to the camera; ResetDir sets it again on the next
    /// frame the stick leaves its dead zone.
    /// </summary>
    public void EndMove()
    {
        init = false;
    }

    public void ResetFov(bool isJoystick)
    {
        if (isJoystick)
        {
            MojingVRHead _mojingHead = BFMJVRHeadManager.Instance.BFMJVRHead;
            // The clamp angle is half the glasses' field of view less 8 degrees; for example, a 96
            // degree field of view gives 40.
            rotOffset = MojingSDK.Unity_GetGlassesFOV() / 2 - 8;

            InitGameHandleInput();
            _dotSprite.localScale = new Vector3(4, 4, 4);
            // Joystick mode parents the input view to the VR head's input canvas, 4300 units
            // ahead, and draws the click dot at scale 4.
            inputView.transform.SetParent(inputTrans);
            inputTrans.gameObject.SetActive(true);
            inputView.transform.localRotation = Quaternion.identity;
            inputView.transform.localPosition = new Vector3(0, 0, 4300);
        }
        else
        {
            // Head mode returns the input view under the head transform at 5320 units, draws the
            // dot at scale 2 and hides the input canvas.
            _dotSprite.localScale = new Vector3(2, 2, 2);
            inputView.transform.SetParent(_head);
            inputTrans.gameObject.SetActive(false);
            inputView.transform.localRotation = Quaternion.identity;
            inputView.transform.localPosition = new Vector3(0, 0, 5320);
        }
    }

    /// <summary>
    /// Records the camera's Euler rotation with roll subtracted from yaw and then zeroed, so later
    /// additions only touch pitch and yaw; for example, (10, 30, 5) becomes (10, 25, 0).
    /// </summary>
    void InitGameHandleInput()
    {
        init = true;
        startRot = BFMJVRHeadManager.Instance.BFMJVRHead.getMainCamera().transform.rotation.eulerAngles;
        startRot.y -= startRot.z;
        startRot.z = 0;
        startTime = Time.time;
    }

    #region unity input 保存

    /// <summary>
    /// Distance under constant acceleration, startSpeed·t + ½·accelerateSpeed·t². At t = 2 s this
    /// is 20·2 + 0.5·2.5·4 = 45 degrees.
    /// </summary>
    float GetOffset(float delta)
    {
        return (startSpeed * delta + 0.5f * accelerateSpeed * delta * delta);
    }
    /// <summary>
    /// Offsets startRot by the elapsed-time distance along the chosen direction. The 2D vector's x
    /// goes to pitch and its y to yaw, so left and right change pitch while down and up change yaw.
    /// </summary>
    void ResetPos(int dir)
    {
        float delTime = Time.time - startTime;
        Vector2 vel = Vector2.zero;
        switch (dir)
        {
            case 0:
                vel = Vector2.left * GetOffset(delTime);
                break;
            case 1:
                vel = Vector2.right * GetOffset(delTime);
                break;
            case 2:
                vel = Vector2.down * GetOffset(delTime);
                break;
            case 3:
                vel = Vector2.up * GetOffset(delTime);
                break;
        }

        rot = startRot + new Vector3(vel.x, vel.y, 0);
    }
    #endregion
    bool init = false;

    /// <summary>
    /// Reads the stick and sets init according to whether either axis is at least 0.1 from zero.
    /// Outside the dead zone it turns the camera by startSpeed degrees per second in the stick's
    /// direction, with the vertical axis negated into pitch and the horizontal axis into yaw. Full
    /// right at 60 fps adds 20/60 ≈ 0.33 degrees of yaw to startRot.
    /// </summary>
    void ResetDir()
    {
        float hInput = CrossPlatformInputManager.GetAxis("Horizontal");
        float vInput = CrossPlatformInputManager.GetAxis("Vertical");
        if (Mathf.Abs(hInput) < 0.1f && Mathf.Abs(vInput) < 0.1f)
        {
            init = false;
            return;
        }
        else
        {
            init = true;
        }
        Vector2 vel = new Vector2(-vInput, hInput).normalized * Time.deltaTime * startSpeed;
        rot = startRot + new Vector3(vel.x, vel.y, 0);
    }

    /// <summary>
    /// Runs only after Start has found the VR head and only while the input manager reports
    /// handle-only control. The stick rotation is written first and then clamped, and the clamp
    /// runs even on frames with no stick input.
    /// </summary>
    void Update()
    {
        if (vrHeadTrans != null)
        {
            if (GALVETIXInputManager.Instance.OnlyGameHandle)
            {
                ResetDir();
                if (init)
                {
                    BFMJVRHeadManager.Instance.BFMJVRHead.getMainCamera().transform.rotation = Quaternion.Euler(rot);
                }

                ProcessBorder();
            }
        }
    }


    /// <summary>
    /// Clamps camera pitch and yaw to within rotOffset of the VR head's rotation. CalcAngle
    /// measures the wrapped distance and GetState picks the side; the result is written to the
    /// camera and to startRot. Example: head yaw 10, camera yaw 60 and rotOffset 40 give a distance
    /// of 50; GetState(60, 10) is false, so yaw becomes 50.
    /// </summary>
    void ProcessBorder()
    {
        Vector3 camRot = BFMJVRHeadManager.Instance.BFMJVRHead.getMainCamera().transform.rotation.eulerAngles;
        camRot.y -= camRot.z;
        camRot.z = 0;
        Vector3 vrHeadRot = BFMJVRHeadManager.Instance.BFMJVRHead.transform.rotation.eulerAngles;
        bool isChange = false;

        float angleX = CalcAngle(camRot.x, vrHeadRot.x);
        if (angleX > rotOffset)
        {

            if (GetState(camRot.x, vrHeadRot.x))
            {
                camRot.x = vrHeadRot.x - rotOffset;
            }
            else
            {
                camRot.x = vrHeadRot.x + rotOffset;
            }
            isChange = true;
        }


        float angleY = CalcAngle(camRot.y, vrHeadRot.y);
        if (angleY > rotOffset)
        {

            if (GetState(camRot.y, vrHeadRot.y))
            {
                camRot.y = vrHeadRot.y - rotOffset;
            }
            else
            {
                camRot.y = vrHeadRot.y + rotOffset;
            }
            isChange = true;
        }
        // After a clamp, the timed move restarts from the clamped rotation and the current time,
        // so its accelerating offset starts again from zero.
        if (isChange)
        {
            startRot = camRot;
            startRot.y -= startRot.z;
            startRot.z = 0;
            startTime = Time.time;
        }



        // ResetDir adds the next frame's stick step to this stored rotation, which is how the turn
        // builds up from frame to frame.
        startRot = camRot;
        BFMJVRHeadManager.Instance.BFMJVRHead.getMainCamera().transform.rotation = Quaternion.Euler(camRot);
    }

    /// <summary>
    /// Returns the shorter distance between two angles in the 0–360 degree range; for 350 and 10,
    /// the raw difference of 340 becomes 20.
    /// </summary>
    float CalcAngle(float from, float to)
    {
        float angle = Mathf.Abs(from - to);
        if (angle > 180)
        {
            return Mathf.Abs(angle - 360);
        }
        return angle;
    }
    /// <summary>
    /// True when newValue is ahead of oldValue, taking the short way across 0/360 when one value is
    /// in the top quarter and the other in the bottom quarter. For example, old 355 with new 5 is
    /// true and old 10 with new 350 is false; otherwise the larger value counts as ahead.
    /// </summary>
    bool GetState(float oldValue, float newValue)
    {
        bool isAhead = false;
        if (newValue > oldValue)
        {
            if (newValue > 270 && newValue < 360 && oldValue < 90 && oldValue >= 0)
            {
                isAhead = false;
            }
            else
            {
                isAhead = true;
            }
        }
        else
        {
            if (newValue >= 0 && newValue < 90 && oldValue > 270 && oldValue < 360)
            {
                isAhead = true;
            }
            else
            {
                isAhead = false;
            }
        }
        return isAhead;
    }

    /// <summary>
    /// Alternative clamp on pitch and yaw that uses the previous call's rotations in oldCamRot and
    /// oldHeadRot together with dir, where 1 and 3 count as the wanted direction. When the wanted
    /// direction differs from the head's direction of travel, it compares how far camera and head
    /// moved since the last call to choose the side to clamp to. It then logs, applies the rotation
    /// and stores both rotations for the next call.
    /// </summary>
    void MethodTest()
    {
        Vector3 camRot = Vector3.zero;

        if (init)
        {
            camRot = Quaternion.Euler(rot).eulerAngles;
            camRot.y -= camRot.z;
            camRot.z = 0;
        }
        else
        {
            camRot = oldCamRot;
        }
        Vector3 vrHeadRot = BFMJVRHeadManager.Instance.BFMJVRHead.transform.rotation.eulerAngles;


        float angleX = CalcAngle(camRot.x, vrHeadRot.x);
        int isUp = dir == 1 ? 1 : 0; // 用户期望的方向
        int isUp1 = GetState(oldHeadRot.x, vrHeadRot.x) ? 1 : 0; // vr介质在屏幕的状态
        float camAmt = 0, vrHeadAmt = 0;
        if ((isUp ^ isUp1) > 0)
        {
            camAmt = CalcAngle(oldCamRot.x, camRot.x);
            vrHeadAmt = CalcAngle(oldHeadRot.x, vrHeadRot.x);
            if (camAmt - vrHeadAmt > 0) // 用户运动旋转角度大于vr介质运动旋转，就是说vr介质可能偏移角度大
            {
                if (isUp == 1) // vr介质偏移方向应该是下
                {
                    if (angleX > rotOffset)
                    {
                        camRot.x = vrHeadRot.x + rotOffset;
                    }
                }
                else
                {
                    if (angleX > rotOffset)
                    {
                        camRot.x = vrHeadRot.x - rotOffset;
                    }
                }
            }
            else // 用户运动旋转角度小于vr介质运动旋转，就是说vr介质可能偏移角度小
            {
                if (isUp1 == 1) // vr介质偏移方向应该是下
                {
                    if (angleX > rotOffset)
                    {
                        camRot.x = vrHeadRot.x + rotOffset;
                    }
                }
                else
                {
                    if (angleX > rotOffset)
                    {
                        camRot.x = vrHeadRot.x - rotOffset;
                    }
                }
            }

        }
        else
        {
            if (isUp == 1) // vr介质偏移方向应该是下
            {
                if (angleX > rotOffset)
                {
                    camRot.x = vrHeadRot.x + rotOffset;
                }
            }
            else
            {
                if (angleX > rotOffset)
                {
                    camRot.x = vrHeadRot.x - rotOffset;
                }
            }
        }

        float angleY = CalcAngle(camRot.y, vrHeadRot.y);
        isUp = dir == 3 ? 1 : 0; // 用户期望的方向
        isUp1 = GetState(oldHeadRot.y, vrHeadRot.y) ? 1 : 0; // vr介质在屏幕的状态
        if ((isUp ^ isUp1) > 0)
        {
            camAmt = CalcAngle(oldCamRot.y, camRot.y);
            vrHeadAmt = CalcAngle(oldHeadRot.y, vrHeadRot.y);
            if (camAmt - vrHeadAmt > 0) // 用户运动旋转角度大于vr介质运动旋转，就是说vr介质可能偏移角度大
            {
                if (isUp == 1) // vr介质偏移方向应该是下
                {
                    if (angleY > rotOffset)
                    {
                        camRot.y = vrHeadRot.y + rotOffset;
                    }
                }
                else
                {
                    if (angleY > rotOffset)
                    {
                        camRot.y = vrHeadRot.y - rotOffset;
                    }
                }
            }
            else // 用户运动旋转角度小于vr介质运动旋转，就是说vr介质可能偏移角度小
            {
                if (isUp1 == 1) // vr介质偏移方向应该是下
                {
                    if (angleY > rotOffset)
                    {
                        camRot.y = vrHeadRot.y + rotOffset;
                    }
                }
                else
                {
                    if (angleY > rotOffset)
                    {
                        camRot.y = vrHeadRot.y - rotOffset;
                    }
                }
            }

        }
        else
        {
            if (isUp == 1) // vr介质偏移方向应该是下
            {
                if (angleY > rotOffset)
                {
                    camRot.y = vrHeadRot.y + rotOffset;
                }
            }
            else
            {
                if (angleY > rotOffset)
                {
                    camRot.y = vrHeadRot.y - rotOffset;
                }
            }
        }

        Debug.LogWarning("camRot[" + camRot + "]" +
                "vrHeadRot[" + vrHeadRot + "]" +
                "angle[" + angleY + "]" +
                "rot[" + rot + "]");

        BFMJVRHeadManager.Instance.BFMJVRHead.getMainCamera().transform.rotation = Quaternion.Euler(camRot);
        oldCamRot = camRot;
        oldHeadRot = vrHeadRot;
    }

    /// <summary>
    /// Camera and head rotations from the previous MethodTest call; both start at zero.
    /// </summary>
    Vector3 oldCamRot = Vector3.zero;
    Vector3 oldHeadRot = Vector3.zero;
}
