/*
 * Holds global settings as static fields: debug switches, server endpoints, socket and ping
 * timings, and the names of resource index and map files. Init applies runtime settings
 * (background running, frame rate, anti-aliasing) and ties isDebug to the build type when
 * useSysDebug is on. It then calls InitResPath, which picks the local and remote resource roots
 * for the current platform.
 */
using System;
using System.IO;
using UnityEngine;
using Horizon.Resource;
using System.Net.Sockets;

namespace DorvaRo
{
internal class SysDef {
    #region Version
    public static string version = "2.66.92";
    #endregion
    #region Debug Info
    public static bool useSysDebug = true;
    public static bool isDebug = true;
    public static bool showSysInfo = true;
    #endregion
    
    #region Web URL 
    public static string HTTP_RESOURCE_SERVER_URL = "http://res.static.example/";
    public static string RESOURCE_SERVER_GATEWAY = "160630-1-1-0/android/zh/";
    public static string START_DEFAULT_URL = "1/nav_index.js";
    #endregion
    #region Path
    public static string LOCAL_CACHE_ASSET_PATH = string.Empty;
    public static string LOCAL_JS_CACHE = string.Empty;
    public static string LOCAL_PICTURE_CACHE = string.Empty;

    #endregion

    #region Socket
    public static string SOCK_CHAT_SERVER_IP = "203.0.113.10";
    public static string SOCK_SERVER_IP = "10.0.60.225";
    public static int SOCK_SERVER_PORT = 8889;
    public const int SOCK_SELECT_TIMEOUT = 30000;
    public const int SOCK_THREAD_TIMER = 30;
    public const int SOCK_CONNECT_TIMEOUT = 30000;
    #endregion
    #region resource path
    public static string RES_LOCAL_PATH = string.Empty;
    public static string RES_REMOTE_PATH = string.Empty;
    public static string LOCAL_CHECKSUM_FILE = "checksum";
    public static string REMOTE_CHECKSUM_FILE = "checksum";

    public static string BUNDLE_INDEX_FILE = "bundle_map.txt_idx";
    public static string BUNDLE_DEP_FILE = "bundle_dep.txt_idx";
    public static string GAME_CONF_BUNDLE = "game_conf.bundle";
	public static string CONFIG_INDEX_FILE = "index.txt";
    public static string PCK_INDEX_FILE = "pck.txt";
    #endregion
    #region ResMgr
    public static string ASSET_MAP_FILE = "asset_map.txt";
    public static string BUNDLE_MAP_FILE = "bundle_map.txt";
    public static string BUNDLE_MET_FILE = "bundle_met.txt";

    public static string BUNDLE_ANIM_FILE = "bundle_anim.txt";

    public static string BUNDLE_ATLASE_FILE = "atlas_met.txt";

    public static string RES_VERSION_FILE = "res_version.txt";

    #endregion
    public const long PING_INTERVAL_MS = 5000;
    public const long PING_TIME_OUT_MS = 10000;
    public const int MAX_WWW_COUNT = 1;

    public const long DEADTH_LINK_TIME = 600000;
	public const long GC_RES_TIMER = 10000;
    public const int TARGET_FPS = 60;
    /// <summary>
    /// Derived frame budget: 1000 / 60 gives about 16.67 milliseconds. The float literal keeps the
    /// division from truncating to 16.
    /// </summary>
    public const float TARGET_FRAME_TIME = 1000f / TARGET_FPS;

    public const string CONFIG_FILE = "config.txt";
    public const string RES_SERVER_URL = "10.64.4.51";
    public const string STATIC_DATA_BASE_NAME = "static_client.db";
	public const string DYNAMIC_DATA_BASE_NAME = "dynamic_client.db";
    public const string LANGUAGE = "cn";
    public static bool logToFile;
    public static string uiTexUrl;

    public static void Init()
    {
        Application.runInBackground = true;
        Application.targetFrameRate = TARGET_FPS;
        // A value of 2 requests 2x multisample anti-aliasing.
        QualitySettings.antiAliasing = 2;
        if (useSysDebug)
        {
            // While useSysDebug is on, which is its default, isDebug follows the build type
            // instead of keeping its field default of true.
            isDebug = UnityEngine.Debug.isDebugBuild;
        }
        // Web player builds turn file logging off. On other platforms logToFile keeps its default
        // of false unless something else sets it.
        if (Application.platform == RuntimePlatform.WindowsWebPlayer
			|| Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            logToFile = false;
        }

        InitResPath();
    }

    /// <summary>
    /// Every branch sets both roots. Editor, standalone and web player use one folder for both
    /// local and remote. Mobile reads locally from persistent storage and remotely over HTTP from
    /// RES_SERVER_URL. Any other platform gets empty strings.
    /// </summary>
    public static void InitResPath()
    {
        string resLocalPath = string.Empty;
        string resRemotePath = string.Empty;

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            // dataPath is the project's Assets folder, so going up two levels puts the root in a
            // bin folder beside the project folder, written as a file URL.
            string curPath = "file://" + Application.dataPath + "/../../bin/";
            curPath = Path.Combine(curPath, "res" + "/webplayer");
            resLocalPath = curPath;
            resRemotePath = curPath;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Standalone players resolve from the process's current working directory, which is
            // not necessarily the executable's folder.
            string curPath = "file://" + Environment.CurrentDirectory;
            curPath = Path.Combine(curPath, "res" + "/webplayer");
            resLocalPath = curPath;
            resRemotePath = curPath;
        }
        else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
        {
            // Web player roots stay relative and carry no scheme.
            string curPath = "res" + "/webplayer";
            resLocalPath = curPath;
            resRemotePath = curPath;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string curPath = Path.Combine(Application.persistentDataPath, "res"); ;
            // The folder is created up front so the local cache root exists before any reads or
            // writes.
            if (!Directory.Exists(curPath))
            {
                Directory.CreateDirectory(curPath);
            }
            curPath = "file://" + curPath;
            resLocalPath = curPath;
            // The remote root is an http URL on RES_SERVER_URL with a per-platform folder: iphone
            // here, android in the next branch.
            resRemotePath = Path.Combine("http://" + RES_SERVER_URL, "res" + "/iphone");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string curPath = Path.Combine(Application.persistentDataPath, "res"); ;
            if (!Directory.Exists(curPath))
            {
                Directory.CreateDirectory(curPath);
            }
            curPath = "file://" + curPath;
            resLocalPath = curPath;
            resRemotePath = Path.Combine("http://" + RES_SERVER_URL, "res" + "/android");
        }
        else
        {
            resLocalPath = string.Empty;
            resRemotePath = string.Empty;
        }

        RES_LOCAL_PATH = resLocalPath;
        RES_REMOTE_PATH = resRemotePath;
    }

    public static void Parse(string txt)
    {
    }

    public static void PrintInfo()
    {

    }
}
}
