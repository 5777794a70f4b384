/*
 * Applies display settings read from Services.PublicService to the scene's curved canvas, the skin
 * background renderer, quality antialiasing and static flags. Awake records the MainCanvas
 * position and fills any curvedUISettings or skinBg reference left empty in the inspector by
 * looking the objects up in the scene. It then calls RequestSetting. OnEnable keeps the first
 * enabled controller as the static instance.
 */
using UnityEngine;

public class SettingController : MonoBehaviour {
    public static bool isAnimationOpen;
    public static bool isTransparencyOpen;
    public static bool isMaskOpen;
    public static bool isBlurEdge = true;

    public CurvedUI.CurvedUISettings curvedUISettings;
    public MeshRenderer skinBg;
    public static SettingController instance;

    public static Vector3 canvasInitPos;
    public void Awake()
    {
        GameObject canvas = GameObject.Find("MainCanvas");
        if (canvas != null) {
            canvasInitPos = canvas.transform.position;
        }

        if (curvedUISettings == null && canvas != null)
        {
            curvedUISettings = canvas.GetComponent<CurvedUI.CurvedUISettings>();
        }

        if (skinBg == null)
        {
            GameObject skinBgGo = GameObject.Find("SkinBackground");
            if (skinBgGo != null)
            {
                skinBg = skinBgGo.GetComponent<MeshRenderer>();
            }
        }

        RequestSetting();
    }

    public void OnEnable()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void RequestSetting()
    {
        // curvedUISettings and skinBg must be assigned before this runs, because both are used
        // without a null check.
        bool surface = Services.PublicService.GetSurface();
        curvedUISettings.enabled = surface;
        // With the curved surface off, the canvas object is given an enabled CurvedUIRaycaster:
        // one is added if it is missing, or re-enabled if present.
        if (surface == false)
        {
            CurvedUI.CurvedUIRaycaster cRaycaster = curvedUISettings.GetComponent<CurvedUI.CurvedUIRaycaster>();
            if (cRaycaster == null)
            {
                curvedUISettings.gameObject.AddComponent<CurvedUI.CurvedUIRaycaster>();
            }
            else if (cRaycaster.enabled == false)
            {
                cRaycaster.enabled = true;
            }
        }

        bool ballMoldBackground = Services.PublicService.GetBallMoldBackground();
        skinBg.enabled = ballMoldBackground;

        isMaskOpen = Services.PublicService.GetMask();
        isTransparencyOpen = Services.PublicService.GetTransparent();
        isAnimationOpen = Services.PublicService.GetTransitionAnimation();

        bool antialsing = Services.PublicService.GetAnti_aliasing();
        // On means 2x multisampling, off means none.
        QualitySettings.antiAliasing = antialsing ? 2 : 0;
    }
}
