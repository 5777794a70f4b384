/*
 * Receives native notifications through private handlers and republishes them to C# subscribers
 * through public typed delegates. The private constructor stores each handler into the matching
 * callback field of AndroidProxy.Instance, and the single static instance does this wiring once.
 * Each handler turns its raw input into the subscriber's type: int codes become enums, JSON
 * strings are parsed with JsonFx into data objects or arrays, and empty strings usually become
 * null. The handler then queues a lambda with Loom.QueueOnMainThread. That lambda checks for a
 * subscriber only when it runs, so nothing is invoked if no delegate is set at that moment.
 */
using System;
using UnityEngine;

public class AndroidCallback
{
    #region Callback

    /// <summary>
    /// Any code can assign these public delegates. Each one is read only inside the queued lambda,
    /// so a subscriber added or removed after a notification arrives but before its lambda runs
    /// decides whether that notification is delivered. The array-typed delegates may receive null
    /// when the native side sends an empty string.
    /// </summary>
    public Action<LocalVideoData[]> LocalVideoCallback;
    public Action<DownloadingData[]> DownloadingCallback;
    public Action<DownloadedData[]> DownloadedCallback;
    public Action<FlyContentData[]> FlyCallback;
    public Action<DownLoadCompletedData> DownLoadCompletedCallback;
    public Action<bool> CleanApplicationCacheCallback;
    public Action<HistoryDataList> HistoryCallback;
    public Action<string> LocalVideoThumbnailCallback;
    public Action<LocalVideoType> LocalVideoTypeCallback;
    public Action<NetworkType> NetworkCallback;
    public Action<int> BatteryLevelCallback;
    public Action<WifiLevel> WifiLevelCallback;
    public Action<bool> BatteryTemperatureWarningCallback;
    public Action<bool> TrackerCallback;
    public Action<bool> LightSensorCallback;
    public Action<bool> JoystickStatusCallback;
    public Action<FirewareType, FirewareUpgradeMode> FirewareUpdateCallback;
    public Action<FirewareType, float> FirewareUpdateProgressCallback;
    public Action<bool> UsbDeviceStateCallback;
    public Action<bool> HMDUpgradeResultCallback;
    public Action<int, int> FirewareVersionCallback;
    public Action FirewareUploadCompleteCallback;
    public Action<PurchasedStatus> PurchasedCallback;
    public Action<PurchaseResultStatus> PurchaseResultCallback;
    public Action<FlyScreenDevice[]> FlyScreenDevicesCallback;
    public Action<FlyScreenDeviceResource[]> FlyScreenDeviceRourcesCallback;
    public Action<int> FlyScreenServerPortCallback;
    public Action<FlyScreenExceptionType> FlyScreenExceptionCallback;
    #endregion
   
    /// <summary>
    /// Because the constructor is private, _instance is the only object that ever wires these
    /// handlers. Each assignment uses =, so it replaces any handler already stored in that
    /// AndroidProxy field rather than adding to it. The assignments are independent, so their order
    /// does not matter.
    /// </summary>
    private AndroidCallback()
    {

        AndroidProxy.Instance.LocalVideoCallback = OnLocalVideoCallback;
        AndroidProxy.Instance.DownloadingCallback = OnDownloadingCallback;
        AndroidProxy.Instance.DownLoadCompletedCallback = OnDownLoadCompletedCallback;
        AndroidProxy.Instance.DownLoadedCallback = OnDownLoadedCallback;
        AndroidProxy.Instance.FlyCallback = OnFlyScreenCallback;
        AndroidProxy.Instance.CleanApplicationCacheCallback = OnCleanApplicationCacheCallback;
        AndroidProxy.Instance.HistoryCallback = OnHistoryCallback;
        AndroidProxy.Instance.LocalVideoThumbnailCallback = OnLocalVideoThumbnailCallback;
        AndroidProxy.Instance.LocalVideoTypeCallback = OnLocalVideoTypeCallback;
        AndroidProxy.Instance.NetworkCallback = OnNetworkCallback;
        AndroidProxy.Instance.BatteryLevelCallback = OnBatteryLevelCallback;
        AndroidProxy.Instance.BatteryTemperatureWarningCallback = OnBatteryTemperatureWarningCallback;
        AndroidProxy.Instance.WifiLevelCallback = OnWifiLevelCallback;
        AndroidProxy.Instance.TrackerCallback = OnTrackerCallback;
        AndroidProxy.Instance.LightSensorCallback = OnLightSensorCallbck;
        AndroidProxy.Instance.JoystickStatusCallback = OnJoystickStatusCallback;
        AndroidProxy.Instance.UsbDeviceStateCallback = OnUsbDeviceStateCallback;
        AndroidProxy.Instance.FirewareUpdateCallback = OnFirewareUpdateCallback;
        AndroidProxy.Instance.FirewareUpdateProgressCallback = OnFirewareUpdateProgressCallback;
        AndroidProxy.Instance.HMDUpgradeResultCallback = OnHMDUpgradeResultCallback;
        AndroidProxy.Instance.FirewareVersionCallback = OnFirewareVersionCallback;
        AndroidProxy.Instance.FirewareUploadCompleteCallback = OnFirewareUploadCompleteCallback;
        AndroidProxy.Instance.PurchasedCallback = OnPurchasedCallback;
        AndroidProxy.Instance.PurchaseResultCallback = OnPurchaseResultCallback;
        AndroidProxy.Instance.FlyScreenDevicesCallback = OnFlyScreenDevicesCallback;
        AndroidProxy.Instance.FlyScreenDeviceRourcesCallback = OnFlyScreenDeviceRourcesCallback;
        AndroidProxy.Instance.FlyScreenServerPortCallback = OnFlyScreenServerPortCallback;
        AndroidProxy.Instance.FlyScreenExceptionCallback = OnFlyScreenExceptionCallback;
    }
    /// <summary>
    /// This is set by the type's static initializer, so the constructor's wiring has run before
    /// Instance returns anything.
    /// </summary>
    private static readonly AndroidCallback _instance = new AndroidCallback();

    /// <summary>
    /// The int-to-enum cast is unchecked, so a code with no named member is still delivered as that
    /// numeric value. For example, 7 arrives as (FlyScreenExceptionType)7.
    /// </summary>
    private void OnFlyScreenExceptionCallback(int obj)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (FlyScreenExceptionCallback != null)
            {
                FlyScreenExceptionCallback((FlyScreenExceptionType)obj);
            }
        });
    }

    private void OnFlyScreenServerPortCallback(int obj)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (FlyScreenServerPortCallback != null)
            {
                FlyScreenServerPortCallback(obj);
            }
        });
    }

    /// <summary>
    /// A null or empty payload is delivered as a null array without any parsing. Otherwise the JSON
    /// is parsed before queuing, and the lambda captures the result. If parsing throws, the
    /// exception goes back to the caller and nothing is queued.
    /// </summary>
    private void OnFlyScreenDeviceRourcesCallback(string obj)
    {
        Debug.LogError("OnFlyScreenDeviceRourcesCallback--" + obj);
        if (string.IsNullOrEmpty(obj))
        {
            Loom.QueueOnMainThread(() =>
            {
                if (FlyScreenDeviceRourcesCallback != null)
                {
                    FlyScreenDeviceRourcesCallback(null);
                }
            });
            return;
        }
        FlyScreenDeviceResource[] datas = JsonFx.Json.JsonReader.Deserialize<FlyScreenDeviceResource[]>(obj);
        Loom.QueueOnMainThread(() =>
        {
            if (FlyScreenDeviceRourcesCallback != null)
            {
                FlyScreenDeviceRourcesCallback(datas);
            }
        });
    }

    /// <summary>
    /// Same flow as the resource handler above: empty input yields a null delivery, and other input
    /// is parsed before it is queued.
    /// </summary>
    private void OnFlyScreenDevicesCallback(string obj)
    {
        DebugHelper.Log("OnFlyScreenDevicesCallback--" + obj);
        if (string.IsNullOrEmpty(obj))
        {
            Loom.QueueOnMainThread(() =>
            {
                if (FlyScreenDevicesCallback != null)
                {
                    FlyScreenDevicesCallback(null);
                }
            });
            return;
        }
        FlyScreenDevice[] datas = JsonFx.Json.JsonReader.Deserialize<FlyScreenDevice[]>(obj);
        Loom.QueueOnMainThread(() =>
        {
            if (FlyScreenDevicesCallback != null)
            {
                FlyScreenDevicesCallback(datas);
            }
        });
    }
    private void OnPurchaseResultCallback(int obj)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (PurchaseResultCallback != null)
            {
                PurchaseResultCallback((PurchaseResultStatus)obj);
            }
        });
    }

    private void OnPurchasedCallback(int obj)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (PurchasedCallback != null)
            {
                PurchasedCallback((PurchasedStatus)obj);
            }
        });
    }

    /// <summary>
    /// Carries no data; the queued lambda only signals completion to the subscriber.
    /// </summary>
    private void OnFirewareUploadCompleteCallback()
    {
        Loom.QueueOnMainThread(() =>
        {
            if (FirewareUploadCompleteCallback != null)
            {
                FirewareUploadCompleteCallback();
            }
        });
    }

    /// <summary>
    /// Logs both ints, then forwards them unchanged and in the same order.
    /// </summary>
    private void OnFirewareVersionCallback(int arg1, int arg2)
    {
        DebugHelper.Log("zl->OnFirewareVersionCallback:" + arg1 + ":" + arg2);
        Loom.QueueOnMainThread(() =>
        {
            if (FirewareVersionCallback != null)
            {
                FirewareVersionCallback(arg1, arg2);
            }
        });
    }

    private void OnHMDUpgradeResultCallback(bool obj)
    {
        DebugHelper.Log("zl->OnHMDUpgradeResultCallback:" + obj);
        Loom.QueueOnMainThread(() =>
        {
            if (HMDUpgradeResultCallback != null)
            {
                HMDUpgradeResultCallback(obj);
            }
        });
    }

    private void OnFirewareUpdateProgressCallback(FirewareType arg1, float arg2)
    {
        DebugHelper.Log("zl->OnFirewareUpdateProgressCallback:" + arg1 + arg2);
        Loom.QueueOnMainThread(() =>
        {
            if (FirewareUpdateProgressCallback != null)
            {
                FirewareUpdateProgressCallback(arg1, arg2);
            }
        });
    }

    private void OnFirewareUpdateCallback(FirewareType obj, FirewareUpgradeMode mode)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (FirewareUpdateCallback != null)
            {
                FirewareUpdateCallback(obj, mode);
            }
        });
    }

    private void OnUsbDeviceStateCallback(bool obj)
    {
        DebugHelper.Log("zl->OnUsbDeviceStateCallback:" + obj);

        // The inner log runs whether or not a subscriber exists. The else branch only records that
        // nobody was listening when the lambda ran.
        Loom.QueueOnMainThread(() =>
        {			
			if (UsbDeviceStateCallback != null)
            {
                UsbDeviceStateCallback(obj);
			}
			else{				
				DebugHelper.Log("zl->UsbDeviceStateCallback:else");
			}			
			DebugHelper.Log("zl->OnUsbDeviceStateCallback:"+1);
        });
    }

    private void OnJoystickStatusCallback(bool obj)
    {
        DebugHelper.Log("zl->AndroidCallback.OnJoystickStatusCallback:" + obj);
        Loom.QueueOnMainThread(() =>
        {
            if (JoystickStatusCallback != null)
            {
                JoystickStatusCallback(obj);
            }            
        });
    }

    private void OnLightSensorCallbck(bool obj)
    {
        DebugHelper.Log("zl->OnLightSensorCallbck:" + obj);
        Loom.QueueOnMainThread(() =>
        {
            if (LightSensorCallback != null)
            {
                LightSensorCallback(obj);
            }
        });
    }

    private void OnTrackerCallback(bool obj)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (TrackerCallback != null)
            {
                TrackerCallback(obj);
            }
        });
    }

    private void OnWifiLevelCallback(int obj)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (WifiLevelCallback != null)
            {
                WifiLevelCallback((WifiLevel)obj);
            }
        });
    }

    private void OnBatteryTemperatureWarningCallback(bool obj)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (BatteryTemperatureWarningCallback != null)
            {
                BatteryTemperatureWarningCallback(obj);
            }
        });
    }

    private void OnBatteryLevelCallback(int obj)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (BatteryLevelCallback != null)
            {
                BatteryLevelCallback(obj);
            }
        });
    }

    /// <summary>
    /// Enum.ToObject converts the code before queuing. Like a cast, it passes undefined values
    /// through as their numeric value.
    /// </summary>
    private void OnNetworkCallback(int obj)
    {
        NetworkType state = (NetworkType)Enum.ToObject(typeof(NetworkType), obj);
        Loom.QueueOnMainThread(() =>
        {
            if (NetworkCallback != null)
            {
                NetworkCallback(state);
            }
        });
    }

    private void OnLocalVideoTypeCallback(int obj)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (LocalVideoTypeCallback != null)
            {
                LocalVideoTypeCallback((LocalVideoType)obj);
            }
        });
    }

    /// <summary>
    /// Unlike the array handlers, an empty or null thumbnail string is dropped entirely, so
    /// subscribers never receive null here.
    /// </summary>
    private void OnLocalVideoThumbnailCallback(string obj)
    {
        if (string.IsNullOrEmpty(obj))
        {
            return;
        }
        Loom.QueueOnMainThread(() =>
        {
            if (LocalVideoThumbnailCallback != null)
            {
                LocalVideoThumbnailCallback(obj);
            }
        });
    }

    /// <summary>
    /// There are two subscriber checks. This early one skips parsing when nobody is listening as
    /// the call arrives; the one inside the lambda covers a subscriber removed before dispatch. An
    /// empty string is delivered as null. Otherwise the JSON is read as HistoryDataListJson and
    /// wrapped in a new HistoryDataList.
    /// </summary>
    private void OnHistoryCallback(string s)
    {
        if(HistoryCallback == null)
        {
            return;
        }
        HistoryDataList  data = null;
        if (!string.IsNullOrEmpty(s))
        {
            DebugHelper.Log("zl->OnHistoryCallback:" + s);
            HistoryDataListJson json = JsonFx.Json.JsonReader.Deserialize<HistoryDataListJson>(s);
            data = new HistoryDataList(json);
        }
        Loom.QueueOnMainThread(() =>
        {
            if (HistoryCallback != null)
            {
                HistoryCallback(data);
            }
        });
    }

    private void OnCleanApplicationCacheCallback(bool b)
    {
        Loom.QueueOnMainThread(() =>
        {
            if (CleanApplicationCacheCallback != null)
            {
                CleanApplicationCacheCallback(b);
            }
        });
    }
    
    /// <summary>
    /// Has no setter; every caller gets the single wired instance.
    /// </summary>
    public static AndroidCallback Instance
    {
        get { return _instance; }
    }

    #region ResourceDownload Callback
    /// <summary>
    /// Empty input is delivered as a null array. Any other input is parsed into DownloadedData[]
    /// before queuing.
    /// </summary>
    private void OnDownLoadedCallback(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            Loom.QueueOnMainThread(() =>
            {
                if (DownloadedCallback != null)
                {
                    DownloadedCallback(null);
                }
            });
            return;
        }
        DownloadedData[] datas = JsonFx.Json.JsonReader.Deserialize<DownloadedData[]>(s);
        Loom.QueueOnMainThread(() =>
        {
            if (DownloadedCallback != null)
            {
                DownloadedCallback(datas);
            }
        });
    }

    /// <summary>
    /// Subscribers only ever see non-null data. An empty string returns before parsing, and a null
    /// parse result also queues nothing.
    /// </summary>
    private void OnDownLoadCompletedCallback(string s)
    {
        DebugHelper.Log("zl->OnDownLoadCompletedCallback:" + s);
        if (string.IsNullOrEmpty(s))
        {
            
            return;
        }
        DownLoadCompletedData data = JsonFx.Json.JsonReader.Deserialize<DownLoadCompletedData>(s);
        if (data != null)
        {
            Loom.QueueOnMainThread(() =>
            {
                if (DownLoadCompletedCallback != null)
                {
                    DownLoadCompletedCallback(data);
                }
            });
        }
    }

    /// <summary>
    /// The payload is logged first, then handled like the other array handlers: empty input yields
    /// null, other input is parsed into LocalVideoData[].
    /// </summary>
    private void OnLocalVideoCallback(string json)
    {
        DebugHelper.Log("zl->OnLocalVideoCallback:" + json);
        if (string.IsNullOrEmpty(json))
        {
            Loom.QueueOnMainThread(() =>
            {
                if (LocalVideoCallback != null)
                {
                    LocalVideoCallback(null);
                }
            });
            return;
        }
        LocalVideoData[] localVideoDatas = JsonFx.Json.JsonReader.Deserialize<LocalVideoData[]>(json);
        Loom.QueueOnMainThread(() =>
        {
            if (LocalVideoCallback != null)
            {
                LocalVideoCallback(localVideoDatas);
            }
        });
    }

    /// <summary>
    /// Same empty-to-null rule as the other array handlers, parsing into FlyContentData[].
    /// </summary>
    private void OnFlyScreenCallback(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            Loom.QueueOnMainThread(() =>
            {
                if (FlyCallback != null)
                {
                    FlyCallback(null);
                }
            });
            return;
        }
        FlyContentData[] localVideoDatas = JsonFx.Json.JsonReader.Deserialize<FlyContentData[]>(json);
        Loom.QueueOnMainThread(() =>
        {
            if (FlyCallback != null)
            {
                FlyCallback(localVideoDatas);
            }
        });
    }

    /// <summary>
    /// Same empty-to-null rule as the other array handlers, parsing into DownloadingData[].
    /// </summary>
    private void OnDownloadingCallback(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            Loom.QueueOnMainThread(() =>
            {
                if (DownloadingCallback != null)
                {
                    DownloadingCallback(null);
                }
            });
            return;
        }
        DownloadingData[] datas = JsonFx.Json.JsonReader.Deserialize<DownloadingData[]>(s);
        Loom.QueueOnMainThread(() =>
        {
            if (DownloadingCallback != null)
            {
                DownloadingCallback(datas);
            }
        });
    }
    #endregion
}
