/*
 * Creates the App on Awake, keeps this object across scene loads, and forwards frame, level-load,
 * pause, quit and destroy events to the App. Each forwarder catches exceptions and logs them, so
 * an error inside the App does not stop later frames. Update also holds the frame rate near 60 per
 * second by sleeping the thread for the rest of a 16.67 ms frame.
 */
using System;
using System.IO;
using UnityEngine;

public class Main : MonoBehaviour
{

    private long lastTick;

    private long interval;

    [HideInInspector]
    public GameObject Text;




    private bool isUpdate;

    void Awake()
    {
        // An exception during start is only logged. The per-frame methods then return early for as
        // long as App.Instance stays null.
        try
        {
            InitPlatform();
            App.Create();

            App.Instance.Main = this;
            App.Instance.Start();
        }
        catch (Exception e)
        {
            Debug.Log("app start exception: " + e.Message + " " + e.StackTrace);
        }
    }

    void OnDestroy()
    {
        try
        {
            App.Destroy();
        }
        catch (Exception e)
        {
            Debug.Log("app destroy exception: " + e.Message + " " + e.StackTrace);
        }
    }

    void OnApplicationQuit()
    {
        try
        {
            App.AppQuit();
        }
        catch (Exception e)
        {
            Debug.Log("app quit exception: " + e.Message + " " + e.StackTrace);
        }
    }

    void Update()
    {
        if (!isUpdate)
        {
            isUpdate = true;
        }

        try
        {
            if (App.Instance == null)
                return;

            // Once App.Exit is set, Update and LateUpdate both call Application.Quit instead of
            // updating the App.
            if (App.Exit)
            {
                Application.Quit();
                return;
            }
            // Throttling runs before App.Instance.Update, so the sleep counts toward this frame.
            UpdateTick();
            App.Instance.Update();
        }
        catch (Exception e)
        {
            DorvaRo.Logger.LogException(e);
        }
    }

    private void LateUpdate()
    {
        try
        {
            if (App.Instance == null)
                return;

            if (App.Exit)
            {
                Application.Quit();
                return;
            }

            if (Text != null)
            {
                // Copies the App's log text to the TextMesh each frame while Text is assigned.
                // Text must carry a TextMesh component.
                Text.GetComponent<TextMesh>().text = App.Instance.Logs;
            }

            App.Instance.LateUpdate();
        }
        catch (Exception e)
        {
            DorvaRo.Logger.LogException(e);
        }
    }

    void OnLevelWasLoaded()
    {
        try
        {
            if (App.Instance == null)
                return;

            YieldInstruction yieldInstruction = new WaitForEndOfFrame();

            App.Instance.OnLevelWasLoaded();
        }
        catch (Exception e)
        {
            DorvaRo.Logger.LogException(e);
        }
    }
    void InitPlatform()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void UpdateTick()
    {
        // DateTime ticks are 100 ns. The first call measures from 0, giving a huge interval and no
        // sleep. If the converted interval is 10, sleep is (int)6.67 = 6 ms, and an interval of
        // 16.67 or more gives no sleep.
        long now = System.DateTime.Now.Ticks;
        interval = now - lastTick;
        lastTick = now;
        int sleep = (int)(16.666666f - DorvaRo.SysUtil.TickToMilliSec(interval));
        if (sleep > 0)
        {
            System.Threading.Thread.Sleep(sleep);
        }
    }

    void DrawVersion()
    {
        
    }

    void DrawFps()
    {
        if (DorvaRo.SysDef.showSysInfo)
        {
            Color c = GUI.color;
            GUI.color = Color.red;

            // interval is still 0 before UpdateTick first runs, which is when the infinity label
            // is shown.
            if (interval > 0)
            {
                GUI.Label(new Rect(Screen.width - 64, 32, 64, 24), "fps: " + DorvaRo.SysUtil.MilliSecToFps(DorvaRo.SysUtil.TickToMilliSec(interval)));
            }
            else
            {
                GUI.Label(new Rect(Screen.width - 64, 32, 128, 24), "fps: infinity");
            }


            GUI.Label(new Rect(Screen.width - 64, 64, 64, 24), "vm: " + SystemInfo.graphicsMemorySize);
            GUI.Label(new Rect(Screen.width - 64, 96, 64, 24), "sm: " + SystemInfo.systemMemorySize);

            GUI.color = c;
        }
    }

    void DrawResSnapshot()
    {
        if (App.Instance == null)
            return;
    }

    public void OnApplicationPause(bool isPause)
    {
        // Pause events that arrive before the App exists are dropped.
        if (App.Instance != null)
            App.Instance.OnApplicationPause(isPause);
    }
}
