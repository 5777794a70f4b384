/*
 * Shows a paged list of local entries whose meaning depends on localType: local videos, active
 * downloads, downloaded items, or fly-screen devices and folders. Sorting orders localDataList.
 * ResetView then waits a frame, SetPageData copies the current page's slice into _currentPageList,
 * and ResetItems binds each pooled panel in items to the entry at the same index.
 * SendPageNotifyCor publishes the page count. Click handlers find their slot with items.IndexOf at
 * click time. When _canBeback is set, a synthetic back entry takes slot 0. Android thumbnail
 * callbacks only set a flag, and Update acts on it on the next frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Horizon.Resource;

namespace DorvaRo
{
	public class BFLocalDetail : BaseView
	{
		private ResMgr _resMgr {
			get {
				return App.ResMgr;
			}
		}

		public BFRawImage defaultTexture;
		public List<BFSelectablePanel> items = new List<BFSelectablePanel>();
		[HideInInspector]
		public Text text;
		public int maxItemCount;
		[HideInInspector]
		public List<LocalData> localDataList = new List<LocalData>();
		private List<LocalData> _currentPageList = new List<LocalData>();
		/// <summary>
		/// One-based page number used by SetPageData to slice localDataList.
		/// </summary>
		private int _currentPage = 1;
		private List<RectTransform> _itemsRect = new List<RectTransform>();
		private List<BFDownloadProgressImage> _progressImages = new List<BFDownloadProgressImage>();
		public LocalType localType;
		/// <summary>
		/// Remembered sort order reapplied by InitSort: 1 is time, 2 is name, 3 is size.
		/// </summary>
		private int _sortIndex = 1;
		private string _rootPath = string.Empty;
		private RectTransform _currentRect;
		/// <summary>
		/// Set by LocalVideoThumbnailCallback and cleared by Update. If several callbacks arrive in
		/// one frame, only the last path in _videoPath is refreshed.
		/// </summary>
		private bool _isThumbBack = false;
		private string _videoPath;
		/// <summary>
		/// Static, so the folder path is shared by every instance of this view.
		/// </summary>
		static string _currentFolderPath = string.Empty;
		/// <summary>
		/// Static flag that is true inside a fly-screen device or folder. It adds the back entry at
		/// slot 0 and changes the page size in SetPageData.
		/// </summary>
		public static bool _canBeback = false;
        public static bool _forwarding = false;
		private  Stack<String> btnBackStack=new Stack<string>();
		LocalData btnBack;
		private GameObject goFlyScreenResource;
        private GameObject flyContentImage;
		/// <summary>
		/// Static icons filled once from the FlyScreenResource prefab by OnAssetLoaded_icon_folder
		/// and shared by every instance.
		/// </summary>
		public static Texture2D icon_Devices;
		public static Texture2D icon_folder;
		public static Texture2D icon_folder_back;
		public void Update()
		{
			if (_isThumbBack) {
				_isThumbBack = false;
				ThumbnailCallback(_videoPath);
			}
		}

		/// <summary>
		/// Waits one frame, caches each panel's RectTransform only on the first call, then rebuilds
		/// the page and sends the page info.
		/// </summary>
		public IEnumerator ResetView(int page)
		{
			DebugHelper.Log ("xx,BFLocalDetail,ResetView");
			yield return 0;
			if (_itemsRect.Count == 0) {
				for (int i = 0; i < items.Count; i++) {
					RectTransform rect = items[i].GetComponent<RectTransform>(); 
					_itemsRect.Add(rect);
				}
			}
			SetPageData(page);
			StartCoroutine(SendPageNotifyCor());
		}

		//排序
		public void InitSort(int page)
		{			
			switch (_sortIndex) {
			case 1:
                    SortDataByTime ();
				break;
			case 2:
                    SortDataByName ();
				break;
			case 3:
                    SortDataBySize ();
				break;
			}
			StartCoroutine(ResetView(page));
		}

		public void LocalRefresh()
		{
			DebugHelper.Log ("xx,BFLocalDetail,LocalRefresh");
			// Asks listeners to reload local data and passes the current page number so they can
			// return to it.
			App.Notifier.SendNotification ("LocalViewInitLocalData",_currentPage);
		}
        public void FlyScreenRefresh()
        {
		    DebugHelper.Log ("xx,BFLocalDetail,FlyScreenRefresh");
			// Static flag also set before playing a fly-screen item; this class never clears it.
			_forwarding = true;
			App.Notifier.SendNotification ("LocalViewInitFlyData");
			MainLocalLeftView.Instance.RefshAction (false);
		}
        /// <summary>
        /// Builds the progress image list once, one per panel. Each panel must have a "Progress"
        /// child with a BFDownloadProgressImage, or GetComponent is called on a null object.
        /// </summary>
        public IEnumerator ResetProgressImage()
		{
			yield return 0;
			if (_progressImages.Count == 0) {
				for (int i = 0; i < items.Count; i++) {
					GameObject progress = GetChild("Progress",items[i].gameObject);
					BFDownloadProgressImage progressImage = progress.GetComponent<BFDownloadProgressImage>();
					_progressImages.Add(progressImage);
				}
			}
		}

		//排序
		public void SortByTime()
		{
			_sortIndex = 1;
			SortDataByTime ();
			StartCoroutine(ResetView(1));
		}

		private void SortDataByTime()
		{
			MainLocalCategoryView.Instance.sortByTimeBtn.SetSelectable ();
			// Newest first: a larger lastModigy sorts earlier. List.Sort is not stable, so equal
			// times may change order.
			localDataList.Sort(delegate(LocalData left, LocalData right)
			{
				if (left.lastModigy > right.lastModigy)
					return -1;
				else if (left.lastModigy == right.lastModigy)
					return 0;
				return 1;
			});
		}

		public void SortByName()
		{
			_sortIndex = 2;
            SortDataByName ();
			StartCoroutine(ResetView(1));
		}

		private void SortDataByName()
		{
			MainLocalCategoryView.Instance.sortByNameBtn.SetSelectable ();
            localDataList.Sort(delegate(LocalData left, LocalData right)
            {
                // Ascending by name, using the culture-sensitive string.Compare.
                if (string.Compare(left.name, right.name) > 0)
                    return 1;
                else if (string.Compare(left.name, right.name) == 0)
                    return 0;
                return -1;
            });
		}

		public void SortBySize()
		{
			_sortIndex = 3;
			SortDataBySize ();
			StartCoroutine(ResetView(1));
		}

		private void SortDataBySize()
		{
			MainLocalCategoryView.Instance.sortByLengthBtn.SetSelectable ();
            localDataList.Sort(delegate(LocalData left, LocalData right)
            {
                // Largest length first.
                if (left.length > right.length)
                    return -1;
                else if (left.length == right.length)
                    return 0;
                return 1;
            });
		}
 
		/// <summary>
		/// Refreshes the progress text and fill of each visible slot from the download map. Every
		/// resID on the page must be a key in the map, or the indexer throws. Example:
		/// download_progress 45 gives the label "45%" and a fill of 0.45.
		/// </summary>
		public IEnumerator OnUpdate(Dictionary<string, DownloadingData> downloadProgressList)
		{
			yield return 0;
			
			if (_progressImages.Count == 0) {
				for (int i = 0; i < items.Count; i++) {
					GameObject progress = GetChild("Progress",items[i].gameObject);
					BFDownloadProgressImage progressImage = progress.GetComponent<BFDownloadProgressImage>();
					_progressImages.Add(progressImage);
				}
			}
			for (int i = 0; i < items.Count; i++) {

				// Stops at the first panel that has no page entry, since the remaining panels are
				// hidden.
				if (_currentPageList.Count <= i)
					yield break;

				BFDownloadProgressImage progressImage = _progressImages[i];
				int percent = downloadProgressList[_currentPageList[i].resID].download_progress;
				string sizeT = downloadProgressList[_currentPageList[i].resID].current_size + "/" + downloadProgressList[_currentPageList[i].resID].size;
				SetLabel(items[i].gameObject, "sizeText", percent + "%", -1);
				SetLabel(items[i].gameObject, "currentSizeText", sizeT, -1);
				progressImage.fillAmount = percent / 100f;
				
				progressImage.SetAllDirty();
			}
		}

		public void OnFinish(DownLoadCompletedData data)
		{
			// Drops the finished download from the full list and from the visible page.
			// DeleteItemInList then rebuilds the page.
			for (int i = 0; i < localDataList.Count; i++) {
				if(localDataList[i].resID == data.res_id)
					localDataList.RemoveAt(i);
			}
			for (int i = 0; i < _currentPageList.Count; i++) {
				if(_currentPageList[i].resID == data.res_id) 
					DeleteItemInList(i);
			}
		}
		
		public void SetPageData(int page = -1)
		{
			// Plain assignment, so this replaces any handler already set on the Android callback.
			AndroidCallback.Instance.LocalVideoThumbnailCallback = LocalVideoThumbnailCallback;

			if (page != -1)
				_currentPage = page;
			
			int maxCount;
			int startIndex;
			_currentPageList.Clear ();
			if(_canBeback){
				// In back mode the back entry is added on top of five data entries. Example: page
				// 1 with 12 items holds the back entry plus indexes 0 to 4, six entries in all.
				maxItemCount=5;	
				_currentPageList.Add(mLocalData());
			}
			else{
				// Without a back entry, the page size equals the number of pooled panels.
				maxItemCount=items.Count;
			}

				// Uses _currentPage, so page -1 keeps the current page.
				// Example: 8 per page, page 2, 20 items covers indexes 8 to 15.
				maxCount = maxItemCount * _currentPage >= localDataList.Count ? localDataList.Count : maxItemCount * _currentPage;
				startIndex = maxItemCount * (_currentPage - 1);


			// If startIndex is past the end of the list, the loop does not run and the page holds
			// only the back entry, if any.
			for (int i = startIndex; i < maxCount; i++) {
				_currentPageList.Add(localDataList[i]);
			}
			ResetItems();
		}
		private int currentPage;
		/// <summary>
		/// Stores a page number in a field separate from _currentPage, so paging in this class is
		/// unaffected; only GetPageNumber reads it.
		/// </summary>
		public void SetPageNumer(int page)
		{
			currentPage = page;
		}
		public int GetPageNumber()
		{
			return currentPage;		
		}
		/// <summary>
		/// Builds a new back entry on each call. Its _canBeback string "true" and slot 0 identify
		/// it to ResetItems, AddRawImage and the fly click handler.
		/// </summary>
		private LocalData mLocalData(){
			btnBack = new LocalData();
			btnBack.name = "返回上级";
			btnBack._canBeback="true";
			return btnBack;
		}
		public IEnumerator SendPageNotifyCor()
		{
			yield return 0;
			
			PageViewInfo pageViewInfo = new PageViewInfo();
			// Ceiling division: 12 items at 5 per page gives 2 + 1 = 3 pages, and 0 items gives 0
			// pages. maxItemCount must be nonzero, so SetPageData has to run first.
			pageViewInfo.allPageCount = (localDataList.Count % maxItemCount == 0 ? 0 : 1) + localDataList.Count / maxItemCount;
			pageViewInfo.clickPageNotify = "LocalViewFlipOver";
			pageViewInfo.currentPage = _currentPage;
			
			App.Notifier.SendNotification("InitPageViewInfo", pageViewInfo);
		}
		
		public void SetPageHideNotify()
		{
			App.Notifier.SendNotification("HidePageView"); 
		}

		private int index;
		
		/// <summary>
		/// Handles one answer to GetVideoType for the slot stored in index when the item was
		/// clicked. Type values of 8 or more open the panorama player. The handler then
		/// unsubscribes itself so each click gets a single response.
		/// </summary>
		private void LocalVideoTypeCallback(LocalVideoType localVideoType)
		{
			VideoViewparam viewParam = new VideoViewparam ();
			DebugHelper.Log ("localVideoType = "+localVideoType);
            viewParam.SetReportData(string.Empty, "detail", 0);
            viewParam.Set3DType((int)localVideoType);
			viewParam.SetVideoModelType((int)localVideoType);
			LocalVideoVO localVo1 = new LocalVideoVO (_currentPageList [index], viewParam);
            if ((int)localVideoType >= 8) {
                App.Notifier.SendNotification ("OpenPanoramaVideoPlayView", new object[]{ localVo1, viewParam });
            } else {
                App.Notifier.SendNotification ("OpenVideoPlayView", new object[]{ localVo1, viewParam });
            }
			AndroidCallback.Instance.LocalVideoTypeCallback -= LocalVideoTypeCallback;
		}
	    /// <summary>
	    /// The default argument is "", not null, so the call with no argument from the folder click
	    /// takes the else branch and sends _currentFolderPath. Only an explicit null sends no path.
	    /// </summary>
	    private void FlyScreenCallback(string Path="")
        {
			DebugHelper.Log ("FlyScreenCallback--Path==="+Path);

			if(Path==null){
				App.Notifier.SendNotification ("LocalViewInitFlyData");
			}else{
				App.Notifier.SendNotification ("LocalViewInitFlyData",_currentFolderPath);

			}

        }

		/// <summary>
		/// Binds each panel to its page entry or hides it. Labels, both click handlers and the
		/// thumbnail are set for every visible slot, then the type-specific icons.
		/// </summary>
		private void ResetItems()
		{
			for (int i = 0; i < items.Count; i++) {
                

                BFSelectablePanel  p = items [i];
				if (i < _currentPageList.Count) {
					SetLabel (p.gameObject, "nameText", _currentPageList [i].name, -1);
					SetLabel (p.gameObject, "sizeText" , _currentPageList [i].size, -1);
					BtnLeftClickAction (i, p);
					AddRawImage (i, p);
					BtnRightClickAction (p);
					if (!p.gameObject.activeInHierarchy) 
						p.gameObject.SetActive (true);
					if(localType == LocalType.downloaded)
					{
						Debug.LogError ("name : " + _currentPageList [i].name + "  versionCode : " + _currentPageList [i].versionCode +  "  type : " + _currentPageList [i].type);
						GameObject iconInstall = GetChild("IconInstall", p.items[0].gameObject);
						GameObject iconDefault = GetChild("Icon", p.items[0].gameObject);
						GameObject InstallText = GetChild("InstallText", p.items[0].gameObject);
						if(_currentPageList[i].type == (int)GameDownloadItemType.QuickGame || _currentPageList[i].type == (int)GameDownloadItemType.VRGame)
						{
							// versionCode must be a valid integer string, or int.Parse throws and
							// binding stops for this panel and the ones after it.
							GameDownloadStateType gameType = Services.DownloadService.GetGameDownloadState(_currentPageList[i].type, _currentPageList[i].name, _currentPageList[i].download_url, _currentPageList[i].package_name, int.Parse (_currentPageList[i].versionCode));
							Debug.LogError("gameType : " + gameType);
							// A game waiting for install or unzip shows the install text instead
							// of its icon. Every other state shows the default icon.
							if(gameType == GameDownloadStateType.Install  || gameType == GameDownloadStateType.Unzip )
							{
								((BFButton)p.items[0]).Clickable = true;
								iconInstall.gameObject.SetActive(false);
								InstallText.gameObject.SetActive(true);
								iconDefault.gameObject.SetActive(false);
							}
							else
							{
								iconInstall.gameObject.SetActive(false);
								InstallText.gameObject.SetActive(false);
								iconDefault.gameObject.SetActive(true);
								((BFButton)p.items[0]).Clickable = true;
							}
						}
						else
						{
                            iconInstall.gameObject.SetActive(false);
							InstallText.gameObject.SetActive(false);
							iconDefault.gameObject.SetActive(true);
							((BFButton)p.items[0]).Clickable = true;
						}
					}
					else if(localType == LocalType.download)
					{
						GameObject statusStop = GetChild ("IconStop", p.gameObject);
						GameObject statusStart = GetChild ("IconStart", p.gameObject);
						// State 1 is paused, so the start icon shows; state 2 is downloading, so
						// the stop icon shows. Other values leave both icons as they were,
						// matching the toggle in BtnLeftClickAction.
						if (_currentPageList [i].downloadState == 1) {
							statusStop.SetActive (false);
							statusStart.SetActive (true);
						} else if (_currentPageList [i].downloadState == 2) {
							statusStop.SetActive (true);
							statusStart.SetActive (false);
						}
					}
					else if (localType == LocalType.fly)
                    {
                        GameObject DefaultIcon = GetChild("DefaultIcon", p.gameObject);

                        GameObject _nametext = GetChild("nameText", p.gameObject);
						_nametext.GetComponent<Text>().alignment = TextAnchor.UpperLeft;
						// The icons load lazily. When the asset arrives, OnAssetLoaded_icon_folder
						// fills the static textures and calls ResetItems again to apply them.
						if (icon_Devices == null)
						{

					_resMgr.GetAsset ("FlyScreenResource.prefab", new AssetLoadListener (this, "OnAssetLoaded_icon_folder"));

						}
                        // Checks run in a fixed order: the device marker imagePath first, then
                        // directories, then the back slot at index 0. Plain files keep the image
                        // set by AddRawImage.
                        if (_currentPageList[i].imagePath == "FlyScreenDevicesimagePath")
                        {

                            flyContentImage = GetChild("ContentImage", p.gameObject);
                            flyContentImage.GetComponent<BFRawImage>().texture = icon_Devices;
                            flyContentImage.GetComponent<BFRawImage>().SetNativeSize();
                        }
                        else if (_currentPageList[i].is_Dir=="True")
                        {
                            
                            flyContentImage = GetChild("ContentImage", p.gameObject);
                            flyContentImage.GetComponent<BFRawImage>().texture = icon_folder;
                            flyContentImage.GetComponent<BFRawImage>().SetNativeSize();
                        }
						else if(_canBeback && i==0){
							flyContentImage = GetChild("ContentImage", p.gameObject);
							_nametext.GetComponent<Text>().alignment = TextAnchor.UpperCenter;
							flyContentImage.GetComponent<BFRawImage>().texture =  icon_folder_back;
							flyContentImage.GetComponent<BFRawImage>().SetNativeSize();

						}
						DefaultIcon.SetActive(false);
						
                    }
				} else {
					if(p.gameObject.activeInHierarchy)
						p.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Copies the three textures from the prefab's FlyScreenResource component. Rebinding
		/// happens only when icon_Devices is set, because ResetItems requests the asset again while
		/// that icon is null.
		/// </summary>
		private void OnAssetLoaded_icon_folder(string name,AssetRef assetRef,int error)
        {
            if (assetRef != null && assetRef.Asset != null)
            {

                goFlyScreenResource = assetRef.Asset as GameObject;
                icon_Devices = goFlyScreenResource.GetComponent<FlyScreenResource>().icon_device;
                icon_folder_back= goFlyScreenResource.GetComponent<FlyScreenResource>().icon_folder_back;
                icon_folder = goFlyScreenResource.GetComponent<FlyScreenResource>().icon_folder;
                if (icon_Devices != null)
                    ResetItems();
            }
            else
            {
                Debug.Log("Asset Is Null");
            }
        }

		/// <summary>
		/// Reassigns onClick on every bind, so each panel has a single current handler. Handlers
		/// look up their slot with items.IndexOf(p) when clicked rather than when bound.
		/// </summary>
		private void BtnLeftClickAction(int i, BFSelectablePanel p)
		{
			if (localType == LocalType.download) {
				SetLabel (items [i].gameObject, "currentSizeText", _currentPageList [i].precent, -1);
				p.items [0].onClick = delegate() {
					int index = items.IndexOf (p);
					DownloadData data = new DownloadData ();
					data.download_url = _currentPageList [index].videoPath;
					data.duration = _currentPageList [index].duration;
					data.icon_url = _currentPageList [index].imagePath;
					data.title = _currentPageList [index].name;
					data.res_id = _currentPageList [index].resID;
					data.size = _currentPageList [index].size;
					data.type = _currentPageList [index].type;
					data.download_url = _currentPageList [index].download_url;
					data.package_name = _currentPageList [index].package_name;
					data.versioncode = _currentPageList [index].versionCode;
					GameObject statusStop = GetChild ("IconStop", p.gameObject);
					GameObject statusStart = GetChild ("IconStart", p.gameObject);

					// Toggles the download: a running download (state 2) is paused and marked 1,
					// and any other state starts it and marks 2, with the icons switched to match.
					if (_currentPageList [index].downloadState == 2) {
						Services.DownloadService.PauseDownload (data);
						statusStop.SetActive (false);
						statusStart.SetActive (true);
						_currentPageList [i].downloadState = 1;
					} else {
						Services.DownloadService.StartDownload (data);
						statusStop.SetActive (true);
						statusStart.SetActive (false);
						_currentPageList [i].downloadState = 2;
					}
				};
			} else if (localType == LocalType.local) {
				p.items [0].onClick = delegate() {
					int index = items.IndexOf (p);
					this.index = index;
					// Subscribes just before the request. LocalVideoTypeCallback then opens the
					// player for the slot saved in index and unsubscribes.
					AndroidCallback.Instance.LocalVideoTypeCallback += LocalVideoTypeCallback;
					Services.LocalService.GetVideoType (_currentPageList [index].videoPath);
				};
			} else if (localType == LocalType.fly) {
				p.items [0].onClick = delegate() {
					DebugHelper.Log ("xx,BFLocalDetail,BtnLeftClickAction");
					int index = items.IndexOf (p);
					this.index = index;
					// A device entry records its address and loads that device's resources, a
					// directory records its uri, and the back slot sends the "GetFlyScreenBack"
					// marker. Each of these sets _canBeback, and any other entry plays only on
					// Wi-Fi.
					if (_currentPageList [i].imagePath == "FlyScreenDevicesimagePath") {
						_canBeback = true;
						FlyScreenDeviceList.CurrentDeviceIP = this._currentPageList [i].ipport;
						Services.LocalService.GetDeviceResources (_currentPageList [i].resID, true);
					}else if (_currentPageList [i].is_Dir=="True"){
						_canBeback = true;
						_currentFolderPath=_currentPageList [i].uri;
						FlyScreenCallback();
					}
					else if (_canBeback && i==0)
					{
						_canBeback = true;
						_currentFolderPath="GetFlyScreenBack";
						FlyScreenCallback(_currentFolderPath);
					}
					else {
						_forwarding = true;
						if (Services.PublicService.GetNetworkType () != NetworkType.Wifi) {
							App.UIMgr.ShowConfirmationOkCancel ("提示", "网络已断开", true, BasePopupView.PopupView_Type.OK, string.Empty, string.Empty, delegate(BasePopupView.CALLBACK_BUTTON btn, object obj) {
							});
						} else {
							AndroidCallback.Instance.LocalVideoTypeCallback += LocalVideoTypeCallback;
							Services.LocalService.GetVideoType (_currentPageList [index].videoPath);
						}
					}
				};
			} else if (localType == LocalType.downloaded) {
				p.items [0].onClick = delegate() {
					int index = items.IndexOf (p);
                    // Games open the install confirmation while they wait for install or unzip,
                    // and otherwise are launched by package name. Pictures open in the picture
                    // viewer with their downloaded path. Everything else opens in the panorama
                    // video player.
                    if(_currentPageList[index].type == (int)GameDownloadItemType.QuickGame || _currentPageList[index].type == (int)GameDownloadItemType.VRGame)
					{
						GameDownloadStateType gameType = Services.DownloadService.GetGameDownloadState(_currentPageList[i].type, _currentPageList[i].name, _currentPageList[i].download_url, _currentPageList[i].package_name, int.Parse (_currentPageList[i].versionCode));
						if(gameType == GameDownloadStateType.Install || gameType == GameDownloadStateType.Unzip )
						    App.Notifier.SendNotification("OpenInstallConfirmView", new object[]{this._currentPageList[i].resID, this._currentPageList[i].type, this._currentPageList[i].name});
						else
                            App.Notifier.SendNotification ("StartApp", new object[]{ this._currentPageList [index].package_name });
					}
                	else if(_currentPageList[index].type == (int)GameDownloadItemType.Picture)
					{
						PanoramaRoamDetailPageData  _data=new PanoramaRoamDetailPageData();
						_data.download_url =_currentPageList[index].download_url;
						string _path=Services.DownloadService.GetDownloadedDataURL(_currentPageList[index].type, _currentPageList[index].resID, _currentPageList[index].name, _currentPageList[index].download_url);
						object[]  param=new object[]{"PicturePlayView_Roaming",_data,_path};
						App.Notifier.SendNotification("PicturePlayView",new object[]{param});
						
					}
					else{
						VideoViewparam viewParam = new VideoViewparam ();
                        viewParam.SetReportData(string.Empty, "detail", 0);
						LocalVideoVO localVo1 = new LocalVideoVO (_currentPageList [index], viewParam);
						DebugHelper.Log("localVo1 = "+localVo1.mVideoData.is_panorama+"localVo2 = "+localVo1.mVideoData.video_dimension);
						App.Notifier.SendNotification("OpenPanoramaVideoPlayView", new object[]{localVo1, null, 0});
					}

				};
			}
		}

		/// <summary>
		/// Fly-screen entries get no delete action. Other types confirm first; the prompt text
		/// differs for active downloads.
		/// </summary>
		private void BtnRightClickAction(BFSelectablePanel p)
		{
			if (localType == LocalType.fly)
				return;
			p.items [1].onClick = delegate() {
				string info = "   是否要删除该文件？";
				if (localType == LocalType.download)
					info = "   是否要取消下载该文件？";
				App.UIMgr.ShowConfirmationOkCancel("提示", info, false, BasePopupView.PopupView_Type.OK_CANCEL, string.Empty, string.Empty, delegate(BasePopupView.CALLBACK_BUTTON type, object obj)
				                                   {
					if (type == BasePopupView.CALLBACK_BUTTON.OK)
					{
						int index = items.IndexOf(p);
						if (localType == LocalType.local)
						{
							// If the file cannot be deleted, the method returns before the lists
							// are changed, so the entry stays visible and a message is shown.
							bool success = Services.LocalService.DeleteFile(_currentPageList[index].videoPath);
							if(!success)
							{
								StartCoroutine(DeleteFailedCor());
								return;
							}
						}
						else if(localType == LocalType.download || localType == LocalType.downloaded)
						{
							DownloadData data = new DownloadData();
							data.download_url = _currentPageList[index].videoPath;
							data.duration = _currentPageList[index].duration;
							data.icon_url = _currentPageList[index].imagePath;
							data.title = _currentPageList[index].name;
							data.res_id = _currentPageList[index].resID;
							data.size = _currentPageList[index].size;
							data.type = _currentPageList[index].type;
							data.download_url = _currentPageList[index].download_url;
							data.package_name = _currentPageList[index].package_name;
							Debug.LogError ("DeleteDownload : " + data.res_id + "  data.title : " + data.title + "  data.download_url : " + data.download_url);
							Services.DownloadService.DeleteDownload(data);
							Debug.LogError("DeleteDownload finish");

						}
						// Removes the entry from the full list before DeleteItemInList. Its
						// page-change test reads localDataList.Count, so the order matters.
						localDataList.Remove(_currentPageList[index]);
						DeleteItemInList(index);
					}
				});
			};
		}

		//点击右侧安装按钮
		private void InstallBtnClick(BFSelectablePanel p)
		{
			// Applies only to downloaded items; other view types ignore it.
			if (localType != LocalType.downloaded)
				return;
			int index = items.IndexOf (p);
			App.Notifier.SendNotification ("OpenInstallConfirmView", new object[]{ _currentPageList [index].resID });
		}

		private IEnumerator DeleteFailedCor()
		{
			// Shows the failure message one frame later, after the confirmation callback has
			// returned.
			yield return 0;
			App.UIMgr.ShowConfirmationOkCancel("提示", "无法删除，请到文件夹中删除。", false, 
			                                   BasePopupView.PopupView_Type.OK, string.Empty, string.Empty, null);
		}
		
		private void DeleteItemInList(int indexItem)
		{
			_currentPageList.RemoveAt(indexItem);
			
			// Redraws the same page while it still has entries or when nothing is left. Otherwise
			// it steps back a page. Example: deleting the only entry on page 3 while 10 items
			// remain, outside back mode, reloads page 2.
			if ((_currentPageList.Count > 0 && _currentPageList.Count > 0) || (_currentPageList.Count >= 4 && _canBeback)  || localDataList.Count == 0)
				StartCoroutine(ResetView(_currentPage));
			else if (localDataList.Count > 0 && _canBeback==false)
				StartCoroutine(ResetView(--_currentPage));
		}

		/// <summary>
		/// Redraws the thumbnail of every visible slot whose videoPath matches the reported path.
		/// </summary>
		public void ThumbnailCallback(string path)
		{
			for (int i = 0; i < _currentPageList.Count; i++) {
				if(_currentPageList[i].videoPath == path)
				{
					BFSelectablePanel p = items[i];
					AddRawImage(i, p);
				}
			}
		}
		
		private void LocalVideoThumbnailCallback(string path)
		{
			_isThumbBack = true;
			_videoPath = path;
		}

		private IEnumerator LocalVideoThumbnailCallbackCor(string path)
		{
			yield return 0;
			App.Notifier.SendNotification("ThumbnailCallback", path);
		}

		/// <summary>
		/// Draws a slot's thumbnail. Any missing list entry, panel or child object logs an error
		/// and returns without changing the slot.
		/// </summary>
		private void AddRawImage(int i, BFSelectablePanel p)
		{
			if (_currentPageList == null) {
				Debug.LogError("_currentPageList is null !");
				return;
			}
			if (i >= _currentPageList.Count) {
				Debug.LogError("list range exception");
				return;
			}
			if (_currentPageList[i] == null) {
				Debug.LogError("_currentPageList [i] is null !");
				return;
			}
			if (p == null) {
				Debug.LogError("P(BFSelectablePanel) is null !");
				return;
			}
			// Devices, folders and the back slot keep the icons ResetItems gave them, so they are
			// skipped here.
			if (localType == LocalType.fly) {
				if(_currentPageList[i].videoPath == "GetFlyScreenBack"){
					return;
				}
                if (_currentPageList[i].is_Dir == "True"){
                    return;
                }
				if(_canBeback && i == 0){
					return;
				}
            }
            if (text != null)
                text.gameObject.SetActive(false);

			GameObject icon = GetChild("DefaultIcon", p.gameObject);
			if (icon == null) {
				Debug.LogError("in AddRawImage() icon = null");
				return;
			}
          string  path = _currentPageList[i].imagePath;
			if (path == null) {
                Debug.LogError("_currentPageList[i].imagePath is null");
				path=string.Empty;
			} else if (_currentPageList[i].imagePath.StartsWith("file")) {
				path = _currentPageList[i].imagePath.Substring(7);
			}

			GameObject defaultIcon = GetChild("ContentImage", p.gameObject);
			if (defaultIcon == null) {
				Debug.LogError("in AddRawImage() defaultIcon = null");
				return;
			}
			BFRawImage rI = defaultIcon.GetComponent<BFRawImage>();
			if (rI == null) {
				Debug.LogError("in AddRawImage() rI = null");
				return;
			}
			// The default texture is shown first, as a placeholder until AddTexture supplies the
			// real image.
			if(defaultTexture != null)
				rI.texture = defaultTexture.texture;
			
			if (System.IO.File.Exists(path)) {
				AddTexture("ContentImage", p.gameObject, _currentPageList[i].imagePath);
				icon.SetActive(false);
			} else if (path.StartsWith("http:")) {
				if (Services.PublicService.IsNetWorkReachable()) {
					AddTexture("ContentImage", p.gameObject, _currentPageList[i].imagePath, null, false);
					icon.SetActive(false);
				} else
					icon.SetActive(true);
			} else {
				icon.SetActive(true);
			}

		}
	}

}
