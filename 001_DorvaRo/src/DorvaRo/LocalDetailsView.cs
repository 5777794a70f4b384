/*
 * Defines the row record shared by the local-content lists, and a view that switches among four
 * list panels: local videos, downloads in progress, finished downloads, and fly-screen devices or
 * resources. SwitchDetail stores the active type in _localType, hides every panel and shows a
 * loading text. Results then arrive through native callbacks or the download-progress observer;
 * each one ignores data meant for another type, turns its items into LocalData rows, shows its
 * panel and resets it to a page. Sort, refresh and paging calls are forwarded only to the panel of
 * the active type.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace DorvaRo
{
    /// <summary>
    /// One row of any panel. Each source fills only the fields it has, and the rest keep their
    /// defaults of null, zero or false.
    /// </summary>
    public class LocalData
    {
        public string resID;
        public string name;
        public string size;
        public int duration;
        /// <summary>
        /// Filled from the lastModify value of the local-video callback.
        /// </summary>
        public long lastModigy;
        public long length;
        /// <summary>
        /// Download progress as text with a trailing percent sign, so a progress of 45 becomes
        /// "45%".
        /// </summary>
        public string precent;
        public string sDuration;
        public string imagePath;
        public string videoPath;
        public int itemType;
        public int type;
        public string package_name;
        public string download_url;
        public bool isStopDownload;
        public int video_dimension;
        public int is_panorama;
        public string versionCode;
        public int downloadState;
        public int sourceType;
        /// <summary>
        /// For fly-screen devices this holds the device's ip value.
        /// </summary>
        public string ipport;
        /// <summary>
        /// Directory flag of a fly-screen resource, kept as the string received in bDir.
        /// </summary>
        public string is_Dir;
        public string ParentDir;
        public string Rootpath;

        public string _canBeback;

        public string uri;
        public int is4k;
    }

    /// <summary>
    /// Pairs a row with its playback parameters. The parameterless constructor creates a new
    /// instance of each; the other constructor stores the references it is given.
    /// </summary>
    public class LocalVideoVO
    {
        public LocalData mVideoData;
        public VideoViewparam mPlayParam;

        public LocalVideoVO()
        {
            mVideoData = new LocalData();
            mPlayParam = new VideoViewparam();
        }
        public LocalVideoVO(LocalData data, VideoViewparam param)
        {
            mVideoData = data;
            mPlayParam = param;
        }
    }

    /// <summary>
    /// Receives download progress as an observer through OnUpdate and OnFinish, and receives the
    /// other sources through AndroidCallback events attached by the Add methods below.
    /// </summary>
    public class MainLocalDetailsView : BaseView, IObserver
    {
        /// <summary>
        /// Containers of the four panels. Each must carry a BFLocalDetail component, which is read
        /// on the first enable.
        /// </summary>
        public RectTransform localRect, downloadRect, downloadedRect, flyRect;
        /// <summary>
        /// Shared status text, showing loading or no-content messages while a panel is hidden.
        /// </summary>
        public Text text;

        /// <summary>
        /// Cached on the first OnEnable and null until then, so every forwarding method depends on
        /// that first enable having run.
        /// </summary>
        private BFLocalDetail _localDetail, _downloadDetail, _downloadedDetail, _flyDetail;
        private LocalType _localType;

        /// <summary>
        /// Page set by SetPageNum and passed to the local panel's InitSort when local videos
        /// arrive.
        /// </summary>
        private int currentPage;
        public int maxItemCount = 6;
        /// <summary>
        /// True until the first OnEnable has cached the panels.
        /// </summary>
        private bool _isFirst = true;
        /// <summary>
        /// SwitchDetail sets this back to true on the download type, so the next progress update
        /// rebuilds the downloading list instead of only updating it.
        /// </summary>
        private bool _isFirstInDownloading = true;
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(MainLocalDetailsViewAction).Name);
        }

        /// <summary>
        /// Subscribes the USB handler on every enable, before the base call. Later enables only
        /// restart the page notification coroutine of the active panel. The first enable caches the
        /// panels, gives each its type and the shared status text, and starts SendNotify.
        /// </summary>
        public void OnEnable()
        {
            AndroidCallback.Instance.UsbDeviceStateCallback += UsbDeviceStateCallback;
            base.OnEnable();
            if(!_isFirst) {
                switch (_localType)
                {
                    case LocalType.local:            
                        StartCoroutine(_localDetail.SendPageNotifyCor());
                        break;
                    case LocalType.download:
                        StartCoroutine(_downloadDetail.SendPageNotifyCor());
                        break;
                    case LocalType.downloaded:
                        StartCoroutine(_downloadedDetail.SendPageNotifyCor());
                        break;
                    case LocalType.fly:
                        StartCoroutine(_flyDetail.SendPageNotifyCor());
                        break;
                }
                return;
            }
            _isFirst = false;
            _localDetail = localRect.GetComponent<BFLocalDetail>();
            _downloadDetail = downloadRect.GetComponent<BFLocalDetail>();
            _downloadedDetail = downloadedRect.GetComponent<BFLocalDetail>();
            _flyDetail = flyRect.GetComponent<BFLocalDetail>();
            _flyDetail.localType = LocalType.fly;
            _flyDetail.text = text;

            _localDetail.localType = LocalType.local;
            _downloadDetail.localType = LocalType.download;
            _downloadedDetail.localType = LocalType.downloaded;

            _localDetail.text = text;
            _downloadDetail.text = text;
            _downloadedDetail.text = text;
            StartCoroutine(SendNotify());
        }

        /// <summary>
        /// Detaches the data source of the current type and the USB handler.
        /// </summary>
        public void OnDisable()
        {
            switch (_localType)
            {
                case LocalType.local:
                    AndroidCallback.Instance.LocalVideoCallback -= LocalVideoCallback;
                    break;
                case LocalType.download:
                    // Download progress comes from the observer subject rather than from a
                    // callback, so this view is removed from that subject.
                    DownloadProgressSubject.Instance.Detach(this);
                    break;
                case LocalType.downloaded:

                    RemoveDownloadedAction();
                    break;
                case LocalType.fly:
                    RemoveFlyAction();
                    break;
            }
            AndroidCallback.Instance.UsbDeviceStateCallback -= UsbDeviceStateCallback;
        }

        /// <summary>
        /// The state argument is not used, so connecting and disconnecting both lead to the same
        /// delayed reload.
        /// </summary>
        public void UsbDeviceStateCallback(bool state)
        {
            Debug.LogError("dev->UsbDeviceStateCallback");
            StartCoroutine(UsbDeviceStateCallbackCor());
        }

        IEnumerator UsbDeviceStateCallbackCor()
        {
            yield return new WaitForSeconds(0.4f);
            switch (_localType)
            {
                case LocalType.local:
                    // Detaches the local-video handler, then asks for page 1 of local data again.
                    // Types other than local do nothing here.
                    AndroidCallback.Instance.LocalVideoCallback -= LocalVideoCallback;
                    App.Notifier.SendNotification("LocalViewInitLocalData", new object[] { 1 });
                    break;
            }
        }

        public void Update()
        {
            // Pressing Space runs the same path as a USB state change with state false.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                UsbDeviceStateCallback(false);
            }
        }
        
        public void AddDownloadedAction()
        {
            AndroidCallback.Instance.DownloadedCallback += LoadDownloadCallback;
        }

        public void RemoveDownloadedAction()
        {
            // Detaches only while the downloaded type is active; otherwise the call does nothing.
            if (_localType == LocalType.downloaded)
            {
                AndroidCallback.Instance.DownloadedCallback -= LoadDownloadCallback;
            }
        }

        public void AddFlyAction()
        {
            // Removing first keeps this view's four handlers from being added twice when the
            // devices event already has subscribers. In C#, removing a handler that is not
            // attached has no effect.
            if (AndroidCallback.Instance.FlyScreenDevicesCallback != null)
            {
                RemoveFlyAction();
            }
            AndroidCallback.Instance.FlyScreenDevicesCallback += FlyScreenDevicesCallback;
            AndroidCallback.Instance.FlyScreenDeviceRourcesCallback += FlyScreenDeviceResourceCallback;
            AndroidCallback.Instance.FlyScreenServerPortCallback += FlyScreenServerPortCallback;
            AndroidCallback.Instance.FlyScreenExceptionCallback += FlyScreenExceptionCallback;
        }

        public void RemoveFlyAction()
        {
            AndroidCallback.Instance.FlyScreenDevicesCallback -= FlyScreenDevicesCallback;
            AndroidCallback.Instance.FlyScreenDeviceRourcesCallback -= FlyScreenDeviceResourceCallback;
            AndroidCallback.Instance.FlyScreenServerPortCallback -= FlyScreenServerPortCallback;
            AndroidCallback.Instance.FlyScreenExceptionCallback -= FlyScreenExceptionCallback;
        }
        public void AddLocalAction()
        {
            AndroidCallback.Instance.LocalVideoCallback += LocalVideoCallback;
        }
        public void RemoveLocalAction()
        {
            // Detaches only while the local type is active.
            if (_localType == LocalType.local)
            {
                AndroidCallback.Instance.LocalVideoCallback -= LocalVideoCallback;
            }
        }
        public void ClearPageView()
        {
            // Always restarts the downloading panel's page notification, whatever type is active.
            StartCoroutine(_downloadDetail.SendPageNotifyCor());
        }
        /// <summary>
        /// Hides all four panels and shows the status text. The chosen panel becomes visible again
        /// only when its callback or progress update brings data. An unlisted type leaves
        /// _localType unchanged, but every panel stays hidden.
        /// </summary>
        public void SwitchDetail(LocalType type)
        {
            DebugHelper.Log("xx,MainLocalDetailsView,LoadDownloadCallback,here open the Detail:LocalType," + type);
            _localDetail.gameObject.SetActive(false);
            _downloadDetail.gameObject.SetActive(false);
            _downloadedDetail.gameObject.SetActive(false);
            _flyDetail.gameObject.SetActive(false);
            text.gameObject.SetActive(true);

            switch (type)
            {
                case LocalType.local:
                    _localType = LocalType.local;

                    _localDetail.SetPageHideNotify();

                    text.text = "正在加载...";
                    break;
                case LocalType.download:
                    _localType = LocalType.download;
                    _downloadDetail.SetPageHideNotify();
                    text.text = "正在加载...";
                    // Makes the next OnUpdate rebuild the downloading list from scratch.
                    _isFirstInDownloading = true;
                    break;
                case LocalType.downloaded:
                    _localType = LocalType.downloaded;

                    _downloadedDetail.SetPageHideNotify();
                    text.text = "正在加载...";
                    break;
                case LocalType.fly:
                    _localType = LocalType.fly;

                    _flyDetail.SetPageHideNotify();
                    text.text = "正在加载...";
                    break;
            }
            DebugHelper.Log("xx,MainLocalDetailsView,LoadDownloadCallback,here open the Detail,end");

        }

        public void ScreenRefresh()
        {
            // Only the local and fly types have a refresh action; the two download types do
            // nothing here.
            switch (_localType)
            {
                case LocalType.local:
                    _localDetail.LocalRefresh();
                    break;
                case LocalType.download:
                    break;
                case LocalType.downloaded:
                    break;
                case LocalType.fly:
                    _flyDetail.FlyScreenRefresh();
       
                    break;
            }
        }


        /// <summary>
        /// Each sort method sorts the active panel only, and the other three panels keep their
        /// order.
        /// </summary>
        public void SortByName()
        {
            switch (_localType)
            {
                case LocalType.local:
                    _localDetail.SortByName();
                    break;
                case LocalType.download:
                    _downloadDetail.SortByName();
                    break;
                case LocalType.downloaded:
                    _downloadedDetail.SortByName();
                    break;
                case LocalType.fly:
                    _flyDetail.SortByName();
                    break;
            }
        }

        public void SortByTime()
        {
            switch (_localType)
            {
                case LocalType.local:
                    _localDetail.SortByTime();
                    break;
                case LocalType.download:
                    _downloadDetail.SortByTime();
                    break;
                case LocalType.downloaded:
                    _downloadedDetail.SortByTime();
                    break;
                case LocalType.fly:
                    _flyDetail.SortByTime();
                    break;
            }
        }

        public void SortBySize()
        {
            switch (_localType)
            {
                case LocalType.local:
                    _localDetail.SortBySize();
                    break;
                case LocalType.download:
                    _downloadDetail.SortBySize();
                    break;
                case LocalType.downloaded:
                    _downloadedDetail.SortBySize();
                    break;
                case LocalType.fly:
                    _flyDetail.SortBySize();
                    break;
            }
        }

        /// <summary>
        /// Thumbnails always go to the local panel, whatever type is active.
        /// </summary>
        public void ThumbnailCallback(string path)
        {
            _localDetail.ThumbnailCallback(path);
        }

        public void SetPageData(int page)
        {
            // Records the page on the view at the top of the UI stack before forwarding it to the
            // active panel.
            var vi = App.UIMgr.GetTopStackView();
            vi.SetCurrentPageIndex( page);
            switch (_localType)
            {
                case LocalType.local:
                    _localDetail.SetPageData(page);
                    break;
                case LocalType.download:
                    _downloadDetail.SetPageData(page);
                    break;
                case LocalType.downloaded:
                    _downloadedDetail.SetPageData(page);
                    break;
                case LocalType.fly:
                    _flyDetail.SetPageData(page);
                    break;
            }
        }
        
        /// <summary>
        /// Progress updates from DownloadProgressSubject are ignored unless the download type is
        /// active. A null or empty dictionary shows the no-content text.
        /// </summary>
        public void OnUpdate(object obj)
        {
            if (_localType != LocalType.download)
                return;

            if (obj == null)
            {
                text.text = "当前无内容";
                return;
            }
            // Any other object type makes this cast throw InvalidCastException.
            var progressInfo = (Dictionary<string, DownloadingData>)obj;
            if (progressInfo == null || progressInfo.Count == 0)
            {
                text.text = "当前无内容";
                return;
            }

            // Only the first update after switching to downloads rebuilds the list and resets the
            // panel to page 1. Later updates go straight to the panel's own OnUpdate.
            if (_isFirstInDownloading)
            {
                _isFirstInDownloading = false;
                _downloadDetail.localDataList.Clear();

                foreach(var key in progressInfo.Keys)
                {
                    var data = new LocalData();
                    // The sizes are read through each entry's res_id, so that res_id must also be
                    // a key of the dictionary. With current_size 10 and size 50, the row shows
                    // "10/50".
                    string size =
                        progressInfo[progressInfo[key].res_id].current_size +
                        "/" + progressInfo[progressInfo[key].res_id].size;

                    data.size = size;
                    data.resID = progressInfo[key].res_id;
                    data.precent = progressInfo[key].download_progress + "%";
                    data.imagePath = progressInfo[key].icon_url;
                    data.name = progressInfo[key].title;
                    data.type = progressInfo[key].type;
                    data.package_name = progressInfo[key].package_name;
                    data.download_url = progressInfo[key].download_url;
                    data.downloadState = progressInfo[key].download_status;

                    _downloadDetail.localDataList.Add(data);

                }

                StartCoroutine(_downloadDetail.ResetView(1));
                StartCoroutine(_downloadDetail.ResetProgressImage());

                Debug.LogError("_localType : " + _localType + "   _downloadDetail.localDataList : " + _downloadDetail.localDataList.Count);
            }

            // When rows are present, going back is blocked, the loading text is set and the panel
            // is shown.
            if(_downloadDetail.localDataList.Count > 0  && _localType ==LocalType.download)
            {
                BFLocalDetail._canBeback = false;
                text.text = "正在加载...";
                _downloadDetail.gameObject.SetActive(true);
            }
        
            // Every non-empty update, including the first one, is passed on to the panel.
            StartCoroutine(_downloadDetail.OnUpdate(progressInfo));
        }

        /// <summary>
        /// Passes a completed download to the downloading panel. If that panel's list is empty
        /// afterwards, the view stops observing progress.
        /// </summary>
        public void OnFinish(object obj)
        {
            var completedData = (DownLoadCompletedData)obj;
            Debug.LogError("DownloadFinish : " + completedData.res_id);
            _downloadDetail.OnFinish(completedData);
            if (_downloadDetail.localDataList.Count == 0)
            {
                DownloadProgressSubject.Instance.Detach(this);
            }
        }

        IEnumerator SendNotify()
        {
            yield return 0;
        }

        /// <summary>
        /// Going back is blocked and the refresh button label is reset before the type check, so
        /// both happen even when another panel is active.
        /// </summary>
        private void LocalVideoCallback(LocalVideoData[] localVideoDatas)
        {
            DebugHelper.Log("xx,MainLocalDetailsView,LocalVideoCallback");
            BFLocalDetail._canBeback = false;
            MainLocalCategoryView.Instance.RefreshBfButton.text.text = MainLocalCategoryView.RefreshState.刷新.ToString();
            if (_localType != LocalType.local)
                return;
            _localType = LocalType.local;
            if (localVideoDatas == null || localVideoDatas.Length == 0)
            {
                text.text = "当前无内容";
                return;
            }
            text.gameObject.SetActive(false);
            _localDetail.gameObject.SetActive(true);
            // Clearing first makes each callback replace the list rather than add to it.
            _localDetail.localDataList.Clear();
            for (int i = 0; i < localVideoDatas.Length; i++)
            {
                var data = new LocalData();
                data.size = localVideoDatas[i].size;
                data.name = localVideoDatas[i].name;
                data.imagePath = localVideoDatas[i].thumbPath;
                data.length = localVideoDatas[i].length;
                data.lastModigy = localVideoDatas[i].lastModify;
                data.videoPath = localVideoDatas[i].path;

                _localDetail.localDataList.Add(data);
            }
            // Sorting starts on the page saved by SetPageNum rather than on page 1.
            _localDetail.InitSort(currentPage);

        }
        private void LoadDownloadCallback(DownloadedData[] localVideoDatas)
        {
            // Follows the same pattern as the local-video callback, but for finished downloads,
            // and the panel opens on page 1.
            BFLocalDetail._canBeback = false;
            MainLocalCategoryView.Instance.RefreshBfButton.text.text = MainLocalCategoryView.RefreshState.刷新.ToString();
            DebugHelper.Log("xx,MainLocalDetailsView,LoadDownloadCallback");
            if (_localType != LocalType.downloaded)
                return;

            if (localVideoDatas == null || localVideoDatas.Length == 0)
            {
                text.text = "当前无内容";
                return;
            }

            text.gameObject.SetActive(false);
            _downloadedDetail.gameObject.SetActive(true);
            _downloadedDetail.localDataList.Clear();

            for (int i = 0; i < localVideoDatas.Length; i++)
            {
                var data = new LocalData();
                data.size = localVideoDatas[i].size;
                data.name = localVideoDatas[i].title;
                data.imagePath = localVideoDatas[i].icon_url;
                data.duration = localVideoDatas[i].duration;
                data.size = localVideoDatas[i].size;
                data.type = localVideoDatas[i].type;
                data.package_name = localVideoDatas[i].package_name;
                data.videoPath = localVideoDatas[i].file_path;
                data.download_url = localVideoDatas[i].download_url;
                data.resID = localVideoDatas[i].res_id;
                data.is_panorama = localVideoDatas[i].is_panorama;
                data.video_dimension = localVideoDatas[i].video_dimension;
                data.versionCode = localVideoDatas[i].versioncode;
                data.is4k = localVideoDatas[i].is4k;

                _downloadedDetail.localDataList.Add(data);
            }

            _localType = LocalType.downloaded;
            StartCoroutine(_downloadedDetail.ResetView(1));
        }

        /// <summary>
        /// 飞屏异常回调方法
        /// </summary>
        private void FlyScreenExceptionCallback(FlyScreenExceptionType flyException)
        {
            // Acts only when the fly type is active. It picks a message for each exception, sets
            // the no-content text and shows an OK popup.
            DebugHelper.Log("xx.mainlocaldetailview,FlyScreenExceptionCallback");
            if(_localType == LocalType.fly)
            {
                string toastText = string.Empty;
                text.gameObject.SetActive(true);
                switch (flyException)
                {
                    case FlyScreenExceptionType.FLY_SCREEN_LOGIN_FAIL:
                        toastText = "登录失败,原因未知";
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_LOGIN_PASSWORD_ERROR:
                        toastText = "你访问的设备被加密了，请取消密码后再访问";
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_LOGIN_DEVICE_CONNECTED:
                        toastText = "设备已被连接";
                        // For an already-connected device, and below for a disconnect, the status
                        // text is hidden while the popup shows.
                        text.gameObject.SetActive(false);
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_LOGIN_METHOD_NOTSUPPORTED:
                        toastText = "登录方法不支持";
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_LOGIN_VERSION_NOTMATCHED:
                        toastText = "飞屏协议版本过新或过旧";
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_DEVICE_DISCONNECT:
                        toastText = "设备断开连接";
                        text.gameObject.SetActive(false);
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_RESOURCE_FAIL:
                        toastText = "设备资源获取失败";
                        break;
                    case FlyScreenExceptionType.FLY_SCREEN_RESOURCE_FAIL_NOTLOGIN:
                        toastText = "因未登陆获取资源失败";
                        break;
                }
                text.text = "当前无内容";
                // The popup callback ignores which button was pressed and decides only by the
                // exception.
                App.UIMgr.ShowConfirmationOkCancel("提示", toastText, true, 
                    BasePopupView.PopupView_Type.OK, string.Empty,string.Empty,
                    (BasePopupView.CALLBACK_BUTTON btn, object obj)=>{
                        if (flyException ==FlyScreenExceptionType.FLY_SCREEN_RESOURCE_FAIL)
                        {
                            DebugHelper.Log("xx,MainLocalDetailsView,FlyScreenExceptionCallback,FLY_SCREEN_RESOURCE_FAIL");
                            // If the service reports no current fly screen, the device list is
                            // fetched again; otherwise going back is allowed again.
                            if (!Services.LocalService.GetFlyScreenCurrent())
                            {
                                DebugHelper.Log("xx,MainLocalDetailsView,FlyScreenExceptionCallback,FLY_SCREEN_RESOURCE_FAIL,false");
                                Services.LocalService.FreshDevices();
                            }
                            else
                            {
                                DebugHelper.Log("xx,MainLocalDetailsView,FlyScreenExceptionCallback,FLY_SCREEN_RESOURCE_FAIL,true");
                                BFLocalDetail._canBeback = true;
                            }
                        }
                        // A connected-device or disconnect exception also refreshes the device
                        // list once the popup closes.
                        if(flyException == FlyScreenExceptionType.FLY_SCREEN_LOGIN_DEVICE_CONNECTED
                            || flyException == FlyScreenExceptionType.FLY_SCREEN_DEVICE_DISCONNECT)
                        {
                            Services.LocalService.FreshDevices();
                        }
                    });
            }
        }

        /// <summary>
        /// 飞屏设备列表回调方法
        /// </summary>
        private void FlyScreenDevicesCallback(FlyScreenDevice[] flyDatas)
        {
            // Like the other callbacks, this blocks going back and resets the refresh label before
            // checking the type.
            DebugHelper.Log("xx,MainLocalDetailsView,FlyScreenDevicesCallback");
            BFLocalDetail._canBeback = false;
            MainLocalCategoryView.Instance.RefreshBfButton.text.text = MainLocalCategoryView.RefreshState.刷新.ToString();
            if (_localType != LocalType.fly) return;
            if (flyDatas == null || flyDatas.Length == 0)
            {
                DebugHelper.Log("xx,MainLocalDetailsView,FlyScreenDevicesCallback,NO Data");
                text.text = "当前无内容";
                return;
            }
            text.gameObject.SetActive(false);
            _flyDetail.gameObject.SetActive(true);
            DebugHelper.Log("xx,MainLocalDetailsView,FlyScreenDevicesCallback,here must be have datas");
            _flyDetail.localDataList.Clear();
            for (int i = 0; i < flyDatas.Length; i++)
            {
                var data = new LocalData();

                data.resID = flyDatas[i].id;
                data.name = flyDatas[i].name;
                data.ipport = flyDatas[i].ip;
                // Written on every pass, so after the loop it holds the last device's ip; with
                // three devices, it holds the third one's.
                FlyScreenDeviceList.CurrentDeviceIP = data.ipport;
                // Every device row gets this same constant string as its image path.
                data.imagePath = "FlyScreenDevicesimagePath";

                _flyDetail.localDataList.Add(data);
            }

            _localType = LocalType.fly;
            StartCoroutine(_flyDetail.ResetView(1));
        }
        /// <summary>
        /// 飞屏服务端端口回调方法
        /// </summary>
        /// <param name="webport"></param>
        private void FlyScreenServerPortCallback(int webport)
        {
            DebugHelper.Log("xx,MainLocalDetailsView,FlyScreenServerPortCallback,webport ="+ webport);
            // The port is stored as text, so 8080 becomes "8080".
            FlyScreenDeviceList.CurrentDeviceport = webport.ToString();
        }
        /// <summary>
        /// 飞屏设备资源回调方法
        /// </summary>
        private void FlyScreenDeviceResourceCallback(FlyScreenDeviceResource[] flyDatas)
        {
            // Unlike the other callbacks, this checks the type before resetting the label, and an
            // empty result allows going back.
            DebugHelper.Log("xx,MainLocalDetailsView,FlyScreenDeviceResourceCallback");
            if (_localType != LocalType.fly) return;
            MainLocalCategoryView.Instance.RefreshBfButton.text.text = MainLocalCategoryView.RefreshState.刷新.ToString();
            if (flyDatas == null || flyDatas.Length == 0)
            {
                text.text = "当前无内容";
                BFLocalDetail._canBeback = true;
                return;
            }

            text.gameObject.SetActive(false);
            _flyDetail.gameObject.SetActive(true);
            _flyDetail.localDataList.Clear();
            for (int i = 0; i < flyDatas.Length; i++)
            {
                var data = new LocalData();
                data.name = flyDatas[i].name;
                // Both paths start from the service's device URL plus the resource uri. The image
                // path adds a snapshot query with mode 0 and the resource's md5 sum.
                data.imagePath = Services.LocalService.GetDeviceURL() + flyDatas[i].uri + "?snap={\"mode\":\"0\"}&md5=" + flyDatas[i].md5Sum;
                data.videoPath = Services.LocalService.GetDeviceURL() + flyDatas[i].uri;
                DebugHelper.Log("data.videoPath" + data.videoPath);
                data.is_Dir = flyDatas[i].bDir;
                data.uri = flyDatas[i].uri;
                _flyDetail.localDataList.Add(data);
            }

            _localType = LocalType.fly;
            StartCoroutine(_flyDetail.ResetView(1));
        }

        public void SetPageNum(int page)
        {
            currentPage = page;
        }
        /// <summary>
        /// Arguments held between Show4k and the confirmation; a second Show4k before the answer
        /// replaces them.
        /// </summary>
        private object[] tempObj;
        /// <summary>
        /// Keeps the arguments, then opens the panorama player at once if the phone reports HD
        /// ability, or asks for confirmation first.
        /// </summary>
        public void Show4k(object[] obj)
        {
            tempObj = obj;
            //当手机没有4k播放能力时，提示危险。
            if (!Services.PublicService.GetHDAbility())
            {
                App.UIMgr.ShowConfirmationOkCancel("提示", "你当前的手机播放高清视频可能会导致黑屏或卡顿，是否强制开启高清播放能力!!", false,
                                        BasePopupView.PopupView_Type.OK_CANCEL, "确认", "取消", ConfirmHandleCallBack);
            }
            else
            {
                App.Notifier.SendNotification("OpenPanoramaVideoPlayView", tempObj);
            }
        }

        /// <summary>
        /// Only OK unlocks 4K playback and opens the player with the stored arguments; cancel does
        /// nothing.
        /// </summary>
        private void ConfirmHandleCallBack(BasePopupView.CALLBACK_BUTTON type, System.Object obj)
        {
            if (type == BasePopupView.CALLBACK_BUTTON.OK)
            {
                Singleton<PlayViewDataController>.Instance.IsLock4K = false;
                App.Notifier.SendNotification("OpenPanoramaVideoPlayView", tempObj);
            }

        }

    }
}
