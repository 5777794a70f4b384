/*
 * Performs a guest login, stores the returned user id and token, then uses the reply's update
 * field to finish login, force an app upgrade, or download and apply resource packages first. The
 * flow is asynchronous: handlers for ResUpdateCheck, UpdateSuccess and UnZipProgress are
 * registered on App.EventMgr, and unzip and download callbacks raise those events to move on. The
 * reply waits in _vo while base2.pck unpacks, and downloaded .pck paths queue in _pckFiles to be
 * unzipped one by one and merged into the cache. Most paths end in App.Instance.LoginSuccess; a
 * forced upgrade quits instead.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Horizon;
using Horizon.Net;
using Horizon.Resource;
using ICSharpCode.SharpZipLib;
using UnityEngine;
using DorvaRo;

/// <summary>
/// 
/// response:
/// {
///     "data":{"user_id":"15121","access_token":"<access_token>","expire_time":"1428217971181","level":"1"},
///     "state":"1",
///     "status_msg":"成功登录",
///     "version":"1.0",
///     "update":0,
///     "update_info":[]
///     }
///     
/// login failure:
/// {
///     "data":{"user_id":"0","access_token":"<access_token>","expire_time":"0","level":"1"},
///     "state":"2","status_msg":"失败，未验证",
///     "version":"1.0",
///     "update":0,
///     "update_info":[]
///     }
///     
/// </summary>
public class LoginProxy : BaseProxy
{
	/// <summary>
	/// Login reply kept while base2.pck unpacks; OnResUpdateCheck reads it back, so it must be set
	/// before that event fires.
	/// </summary>
	private LoginVO _vo;
	
	/// <summary>
	/// Full paths of downloaded .pck files waiting to be unzipped; the first entry is the one in
	/// progress and is removed only when its unzip completes.
	/// </summary>
	private List<string> _pckFiles = new List<string>();
	
	public LoginProxy(string proxyName):base (proxyName)
	{
	}
	
	public void LoginRequest(string mobileID)
	{
		// Loads the local resource version from SysDef.version; a parse failure is only logged and
		// the login still goes ahead.
		if(!App.ResMgr.Ver.Parse(SysDef.version))
		{
			Horizon.Debug.LogError("Could not parse resource version string, ver = " + SysDef.version );
		}

		Dictionary<string, string> parameters = new Dictionary<string, string>();
		
		parameters.Add("action", "UserService.guestLogin");
		parameters.Add("mobileId", mobileID);
		parameters.Add("version", SysDef.version);
		parameters.Add("os", "2");
		
		App.Server.Get<LoginVO>(App.Server.currentResourceServerUri, parameters, OnLoginRequest, null, true, true, true);
	}
	public void OnLoginRequest(LoginVO vo)
	{
		// Runs before the null check, so it happens even when the reply is null.
		App.ProxyMgr.RemoveFinishHttpRequest();

		// A null reply stops here: no login info is stored and neither LoginSuccess nor any update
		// step runs.
		if(vo == null)
		{
			UnityEngine.Debug.LogError ("OnLoginRequest");
			return;
		}

        DebugHelper.Log("vo.user_id : " + vo.user_id);
		
		if(vo.success)
		{
	
		}
		else
		{
			UnityEngine.Debug.LogError(vo.success);

		}
		
		// Login info is stored whether or not vo.success is true, so a failed login still leaves
		// its user id and token in App.DataMgr.
		LoginInfo info = new LoginInfo();
		
		info.access_token = vo.access_token;
		info.userId = vo.user_id;
		
		Dictionary<int, LoginInfo> loginInfoDict = new Dictionary<int, LoginInfo>();
		
		loginInfoDict.Add(1, info);
		loginInfoDict.Add(2, info);
		
		App.DataMgr.loginInfo = info;
		
		ResUpdateCheckForIOSAndAndroid(vo);
	}
	
	/// <summary>
	/// ResUpdateCheck the temp.仅用于暂停了资源检查相关操作的时候
	/// </summary>
	/// <param name="vo">Vo.</param>
	private void ResUpdateCheckForTemp(LoginVO vo)
	{
		// Every known update value leads straight to LoginSuccess here; only an unknown value is
		// logged, and login goes no further.
		if(vo.update == 0) // no update info
		{
			App.Instance.LoginSuccess();
		}
		else if (vo.update == 1) // force update version
		{
			App.Instance.LoginSuccess();
		}
		else if(vo.update == 2)  // resource update
		{
			App.Instance.LoginSuccess();
		}
		else
		{
			Horizon.Debug.Log("ERROR:OnLoginRequest, resource update type = " + vo.update);
		}
	}

	/// <summary>
	/// ResUpdateChecks for I os and android.
	/// </summary>
	/// <param name="vo">Vo.</param>
	private void ResUpdateCheckForIOSAndAndroid(LoginVO vo)
	{
		// A forced update is handled here only when update_info has an entry, whose package url is
		// opened; update 1 with no entries falls through to the resource checks and reaches the
		// forced-update popup in ResUpdateCheck.
		if (vo.update == 1 && vo.update_info != null && vo.update_info.Length > 0) // force update version
		{
            App.UIMgr.ShowConfirmationOkCancel(DataStr.getLocalString("SID_VERSIONLOWDOWNLOAD"), 
                DataStr.getLocalString("SID_VERSIONTOOLOW"), 
				true,
                BasePopupView.PopupView_Type.OK,
                DataStr.getLocalString("SID_CHOOSE"), 
                DataStr.getLocalString("SID_CANCEL"),
			                                   delegate(BasePopupView.CALLBACK_BUTTON pressedButton, object param)
			{
				// Whichever button is pressed, the app shuts down and quits afterwards; OK only
				// adds opening the package url first.
				if (pressedButton == BasePopupView.CALLBACK_BUTTON.OK) // 选择下载
				{
					Application.OpenURL(vo.update_info[0].package);
				}
				// 不选择则直接退出游戏
				
				App.Instance.Shutdown();
				           
                UnityEngine.Debug.LogError("ResUpdateCheckForIOSAndAndroid  App.UIMgr.ShowConfirmationOkCancel");
				           
				Application.Quit();
			});
		}
		else		//检测详细的资源更新内容
		{
			// 2014.09.29 Add, 暂时直接下载，无下载提示选择
			// 如果当前需要下载，则直接下载，不复借管理界面
			
			App.EventMgr.UnRegisterHandler("ResUpdateCheck", this.OnResUpdateCheck);
			App.EventMgr.UnRegisterHandler("UpdateSuccess", this.OnUpdateSuccess);
			App.EventMgr.UnRegisterHandler("UnZipProgress", this.OnUnZipProgress);
			
			// Each handler is unregistered just before being registered, so running this path
			// again leaves one registration per event, provided UnRegisterHandler removes an
			// existing one.
			App.EventMgr.RegisterHandler("ResUpdateCheck", this.OnResUpdateCheck);
			App.EventMgr.RegisterHandler("UpdateSuccess", this.OnUpdateSuccess);
			App.EventMgr.RegisterHandler("UnZipProgress", this.OnUnZipProgress);
			
			// When the local base2.pck needs updating it is unpacked first and the check resumes
			// through the ResUpdateCheck event; otherwise the check runs at once.
			if(App.PckCheckerMgr.IsLocalPckNeedUpdate("base2.pck"))
			{
				App.Notifier.SendNotification("OpenLoadingActionView");
				_vo = vo;

				// 有这个文件，说明是下载过来的最新的资源，其要还没有解压，则解压数据包
				string tempFolder = App.PckCheckerMgr.CacheResFolder + "/temp";
				
				if(!Directory.Exists(tempFolder))
				{
					Directory.CreateDirectory(tempFolder);
				}
				
				// Unpacks into CacheResFolder/temp; progress and completion arrive in
				// OnUnZipBaseTwoCompleted.
				App.PckCheckerMgr.UnCompressBaseTwoAsync(tempFolder, OnUnZipBaseTwoCompleted);
			}
			else
			{
				this.ResUpdateCheck(vo);
			}
		}
	}
	
	/// <summary>
	/// ResUpdateCheck the specified vo.
	/// </summary>
	/// <param name="vo">Vo.</param>
	private void ResUpdateCheck(LoginVO vo)
	{
		UnityEngine.Debug.Log( "DEBUG:LoginProxy.ResUpdateCheck");

		// Update codes: 0 finishes login, 1 asks the user to download a new app, 2 downloads
		// resource files, and any other value is only logged.
		if(vo.update == 0) // no update info
		{
			// The loading view may still be open from the base2.pck unzip, so it is closed before
			// moving on.
			if(App.UIMgr.IsViewShow("DownloadingView"))
			{
				App.Notifier.SendNotification("CloseLoadingActionView");
			}

			App.Instance.LoginSuccess();
		}
		else if (vo.update == 1) // force update version
		{
			if(App.UIMgr.IsViewShow("DownloadingView"))
			{
				App.Notifier.SendNotification("CloseLoadingActionView");
			}

            App.UIMgr.ShowConfirmationOkCancel("Hint", 
                DataStr.getLocalString("SID_NETWORKOFF"), 
				true,
                BasePopupView.PopupView_Type.OK,
                DataStr.getLocalString("SID_CHOOSE"), 
                DataStr.getLocalString("SID_CANCEL"),
                delegate(BasePopupView.CALLBACK_BUTTON pressedButton, object param)
			{
                // Only OK acts: it opens the download page, shuts the app down and quits. Cancel
                // leaves the app running, and LoginSuccess is not called.
                if (pressedButton == BasePopupView.CALLBACK_BUTTON.OK) // 选择下载
                {
                    Application.OpenURL("http://downloads.example/apk/Ver20150107_2.23Android.apk");
					
                    App.Instance.Shutdown();
					
                    UnityEngine.Debug.LogError("ResUpdateCheck   App.UIMgr.ShowConfirmationOkCancel");
					
                    Application.Quit();
                }
			});
		}
		else if(vo.update == 2)  // resource update
		{
				if(!App.UIMgr.IsViewShow("DownloadingView"))
				{
					App.Notifier.SendNotification("OpenLoadingActionView");
				}
				
				App.ResUpdateMgr.SetCompleteUpdateHandler(OnCompletedUpdate);
				App.ResUpdateMgr.SetCompleteDownloadHandler(OnCompletedDownload);
				App.ResUpdateMgr.SetErrorDownloadHandler(OnErrorDownload);
				App.ResUpdateMgr.SetProgressHandler(OnProgress);
			
				// The update manager reuses the resource loader's downloader and writes into the
				// same cache folder the pck checker uses.
				DownloadMgr downloader = App.ResMgr.Loader.Downloader;
				App.ResUpdateMgr.downloader = downloader;
				
				App.ResUpdateMgr.CacheFolder = App.PckCheckerMgr.CacheResFolder;
				
				ResVersion currResVer = App.ResMgr.Ver;

				// Each update entry raises the in-memory version and queues its resource urls; two
				// entries with two resources each queue four files. The raised version is written
				// to disk only in OnUpdateSuccess.
				foreach(UpdateInfo info in vo.update_info)
				{
					currResVer.Upgrade(info.version);

					foreach(UpdateResource res in info.resource)
					{
						App.ResUpdateMgr.AddDownloadRes(res.load_url);
					}
				}

				// Cleared before downloads start so .pck paths from an earlier run are not
				// unzipped again.
				this._pckFiles.Clear();
				
				if(App.ResUpdateMgr.IsNeedUpdate())
				{
					// Keeps the screen awake during the download; OnCompletedUpdate restores the
					// system setting.
					Screen.sleepTimeout = SleepTimeout.NeverSleep;
					

					App.OTAUITextureManager.GetAssetList(new List<string>(App.ResUpdateMgr.DownloadFiles), 1, OnCompletedUpdate,OTADownloaderType.PckEnableResume_Showloading);
				}
				else
				{
					// Nothing to download, so login finishes without OnUpdateSuccess and the
					// raised version is not saved.
					App.Instance.LoginSuccess();
				}
		}
		else
		{
			Horizon.Debug.Log("ERROR:OnLoginRequest, resource update type = " + vo.update);
		}
	}
	
	private void OnCompletedDownload(string filename)
	{
		// Only .pck downloads are queued for unzipping; other files stay where the downloader put
		// them.
		if(filename.EndsWith(".pck"))
		{
			// 拼带相对路径的文件全名
			string fullFilename = App.ResUpdateMgr.CacheFolder + "/" + filename;
			this._pckFiles.Add(fullFilename);
		}
	}
	
	private void OnErrorDownload(string filename, DownloadException e)
	{
		DebugHelper.Log("ERROR:OnErrorDownload," + e.Message);
		
		DebugHelper.Log("DEBUG:OnErrorDownload, retry download again...");
		// A failed file restarts the whole update, not just that file.
		App.ResUpdateMgr.ReStartUpdate();		
	}
	
	
	/// <summary>
	/// Folds one unpacked package into the resource cache: each index file present in
	/// uncompressPath is merged into the cache's copy and, on success, deleted from uncompressPath,
	/// then every remaining top-level file is copied over the cache and removed. Deleting a merged
	/// index keeps the copy step from overwriting the merged result, while an index whose merge
	/// failed stays in uncompressPath and is copied over the cached one.
	/// </summary>
	private void PckResMerge(string filename, string uncompressPath)
	{
		// -- Src : 解压目录的文件
		// -- Dest:缓存目录的文件
		
		// 1. 配置索引文件配置
		string dest_configIndexFileFullPath = App.ResUpdateMgr.CacheFolder + "/" + SysDef.CONFIG_INDEX_FILE;
		
		string src_configIndexFileFullPath = uncompressPath + "/" + SysDef.CONFIG_INDEX_FILE;
		
		if(File.Exists(src_configIndexFileFullPath))
		{
			if(!App.ResUpdateMgr.MergeConfigIndexFile(dest_configIndexFileFullPath, src_configIndexFileFullPath))
			{
				Horizon.Debug.Log("ERROR:OnCompletedDownload, merge config index file error!");
				Horizon.Debug.Log("ERROR:old file = " + dest_configIndexFileFullPath);
				Horizon.Debug.Log("ERROR:new file = " + src_configIndexFileFullPath);
			}
			
			// 删除配置索引文件
			else
				File.Delete(src_configIndexFileFullPath);
		}
		
		
		// 2. Asset Map索引文件合并
		string dest_assetMapFileFullPath = App.ResUpdateMgr.CacheFolder + "/" + SysDef.ASSET_MAP_FILE;
		string src_assetMapFileFullPath = uncompressPath + "/" + SysDef.ASSET_MAP_FILE;
		
		if(File.Exists(src_assetMapFileFullPath))
		{
			if(!App.ResUpdateMgr.MergeAssetMapFile(dest_assetMapFileFullPath, src_assetMapFileFullPath))
			{
				Horizon.Debug.Log("ERROR:OnCompletedDownload, merge asset map file error!");
				Horizon.Debug.Log("ERROR:old file = " + dest_assetMapFileFullPath);
				Horizon.Debug.Log("ERROR:new file = " + src_assetMapFileFullPath);
			}
			
			// 删除Asset Map文件文件
			else
				File.Delete(src_assetMapFileFullPath);
		}
		
		// 3. Bundle Map索引文件合并
		string dest_bundleMapFileFullPath = App.ResUpdateMgr.CacheFolder + "/" + SysDef.BUNDLE_MAP_FILE;
		string src_bundleMapFileFullPath = uncompressPath + "/" + SysDef.BUNDLE_MAP_FILE;
		
		if(File.Exists(src_bundleMapFileFullPath))
		{
			if(!App.ResUpdateMgr.MergeBundleMapFile(dest_bundleMapFileFullPath, src_bundleMapFileFullPath))
			{
				Horizon.Debug.Log("ERROR:OnCompletedDownload, merge bundle map file error!");
				Horizon.Debug.Log("ERROR:old file = " + dest_bundleMapFileFullPath);
				Horizon.Debug.Log("ERROR:new file = " + src_bundleMapFileFullPath);
			}
			
			// 删除Bundle Map文件文件
			else
				File.Delete(src_bundleMapFileFullPath);
		}
		
		// 4. Bundle Meta索引文件合并
		string dest_bundleMetFileFullPath = App.ResUpdateMgr.CacheFolder + "/" + SysDef.BUNDLE_MET_FILE;
		string src_bundleMetFileFullPath = uncompressPath + "/" + SysDef.BUNDLE_MET_FILE;
		
		if(File.Exists(src_bundleMetFileFullPath))
		{
			if(!App.ResUpdateMgr.MergeBundleMetFile(dest_bundleMetFileFullPath, src_bundleMetFileFullPath))
			{
				Horizon.Debug.Log("ERROR:OnCompletedDownload, merge bundle met file error!");
				Horizon.Debug.Log("ERROR:old file = " + dest_bundleMetFileFullPath);
				Horizon.Debug.Log("ERROR:new file = " + src_bundleMetFileFullPath);
			}
			
			// 删除Bundle Met文件文件
			else
				File.Delete(src_bundleMetFileFullPath);
		}

		string dest_bundleAnimFileFullPath = App.ResUpdateMgr.CacheFolder + "/" + SysDef.BUNDLE_ANIM_FILE;
		string src_bundleAnimFileFullPath = uncompressPath + "/" + SysDef.BUNDLE_ANIM_FILE;
		
		if(File.Exists(src_bundleAnimFileFullPath))
		{
			// The anim index goes through the same merge routine as the bundle meta index.
			if(!App.ResUpdateMgr.MergeBundleMetFile(dest_bundleAnimFileFullPath, src_bundleAnimFileFullPath))
			{
				Horizon.Debug.Log("ERROR:OnCompletedDownload, merge bundle anim file error!");
				Horizon.Debug.Log("ERROR:old file = " + dest_bundleAnimFileFullPath);
				Horizon.Debug.Log("ERROR:new file = " + src_bundleAnimFileFullPath);
			}
			
			// 删除Bundle Anim文件文件
			else
				File.Delete(src_bundleAnimFileFullPath);
		}
		
		// 5. 最后统一把更新的文件拷盖到当前缓存目录
		string[] files = Directory.GetFiles(uncompressPath);
		
		// Directory.GetFiles lists only top-level files, so subfolders of uncompressPath are not
		// copied; File.Copy overwrites existing cache files.
		foreach(string fullFilename in files)
		{
			// 只获取文件名，不要目录
			string shortFilename = Path.GetFileName(fullFilename);
			
			string src_file = uncompressPath + "/" + shortFilename;
			string dest_file = App.ResUpdateMgr.CacheFolder + "/" + shortFilename;
			
			File.Copy(src_file, dest_file, true);
			
			File.Delete(fullFilename);
		}
		
	}

	private void OnUnZipBaseTwoCompleted(string filename, SharpZipResult result)
	{
		// On success the pck record is reset, pck checking is shut down, and the index files in
		// the temp folder are merged into the cache before the update check resumes.
		if(result.zs == ZipStatus.Completed)
		{
			App.PckCheckerMgr.PckFileReset(filename);
			App.PckCheckerMgr.PckFileCheckShutdown();

			string tempFolder = App.PckCheckerMgr.CacheResFolder + "/temp";
			
			if(!Directory.Exists(tempFolder))
			{
				Directory.CreateDirectory(tempFolder);
			}

			ResIdxToolkit.ResIdxFilesMergeAndUpdate(App.PckCheckerMgr.CacheResFolder, tempFolder,
			                                        SysDef.CONFIG_INDEX_FILE, SysDef.ASSET_MAP_FILE,
			                                        SysDef.BUNDLE_MAP_FILE, SysDef.BUNDLE_MET_FILE, 
			                                        SysDef.BUNDLE_ANIM_FILE);


			// Raising ResUpdateCheck calls OnResUpdateCheck, which continues with the saved _vo.
			ResUpdateCheckEvent ev = new ResUpdateCheckEvent("ResUpdateCheck");
			App.EventMgr.SendEvent(ev);
		}
		else if (result.zs == ZipStatus.Processing)
		{
			UnZipProgressEvent ev = new UnZipProgressEvent("UnZipProgress");
			ev.filename = result.name;
			ev.progress = result.progress;
			
			App.EventMgr.SendEvent(ev);
		}
		else if (result.zs == ZipStatus.Error)
		{
			// A failed unzip is only logged; the update check still continues with the saved
			// reply.
			Horizon.Debug.Log("ERROR:LoginProxy.OnUnZipBaseTwoCompleted, error = " + result.message);

			ResUpdateCheckEvent ev = new ResUpdateCheckEvent("ResUpdateCheck");
			App.EventMgr.SendEvent(ev);
		}
	}


	private void OnResUpdateCheck(DorvaRo.Event e)
	{
		ResUpdateCheck(this._vo);
	}
	
	/// <summary>
	/// Handles one queued .pck: on success it merges the files, resets and saves the pck record,
	/// drops the front entry of _pckFiles, and either starts the next unzip or raises
	/// UpdateSuccess. With A and B queued, A's completion leaves B and unzips it; B's completion
	/// empties the list and raises UpdateSuccess.
	/// </summary>
	private void OnUnZipCompleted(string filename, SharpZipResult result)
	{
		if(result.zs == ZipStatus.Completed)
		{
			PckResMerge(filename, result.outPath);

			App.PckCheckerMgr.PckFileReset(filename);
			App.PckCheckerMgr.SavePckFile();
			
			if(this._pckFiles.Count > 0)
			{
				this._pckFiles.RemoveAt(0);
			
				if(this._pckFiles.Count > 0)
				{
					UnZipPckFiles();
				}
				else
				{
					UpdateSuccessEvent ev = new UpdateSuccessEvent("UpdateSuccess");
					
					App.EventMgr.SendEvent(ev);
				}
			}
		}
		else if (result.zs == ZipStatus.Processing)
		{
			UnZipProgressEvent ev = new UnZipProgressEvent("UnZipProgress");
			ev.filename = result.name;
			ev.progress = result.progress;
			App.EventMgr.SendEvent(ev);
		}
		else if (result.zs == ZipStatus.Error)
		{
			DebugHelper.Log("ERROR:LoginProxy.OnUnZipCompleted, error = " + result.message);
			Horizon.Debug.Log("ERROR:LoginProxy.OnUnZipCompleted, error = " + result.message);

			// On error the remaining packages are skipped and login finishes without
			// OnUpdateSuccess, so the version is not saved and the indexes are not reloaded.
			App.Notifier.SendNotification("CloseLoadingActionView");
			App.Instance.LoginSuccess();
		}
	}
	
	/// <summary>
	/// Raises the progress event.
	/// </summary>
	/// <param name="filename">Filename.文件名</param>
	/// <param name="progress">Progress.进度，0-1</param>
	void OnProgress(string filename, float progress){
		App.Notifier.SendNotification("UpdateTipsText", "Downloading " + filename);
		
		App.Notifier.SendNotification("PostDownloadingProgress", progress);
	}


	/// <summary>
	/// Runs when the download finishes; unzips the queued .pck files if there are any, otherwise
	/// raises UpdateSuccess at once.
	/// </summary>
	private void OnCompletedUpdate()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
		if(this._pckFiles.Count > 0)
		{
			UnZipPckFiles();
		}
		else
		{
			UpdateSuccessEvent ev = new UpdateSuccessEvent("UpdateSuccess");
			
			App.EventMgr.SendEvent(ev);			
		}
	}
	private void OnUnZipProgress(DorvaRo.Event e)
	{
		UnZipProgressEvent ev = e as UnZipProgressEvent;
		
		App.Notifier.SendNotification("UpdateTipsText", "Uncompressing " + Path.GetFileName(ev.filename));

		App.Notifier.SendNotification("PostDownloadingProgress", ev.progress);
	}

	/// <summary>
	/// Last step of a resource update: saves the version raised in ResUpdateCheck, copies it into
	/// SysDef.version so a later LoginRequest sends it, reloads the resource indexes, closes the
	/// loading view and finishes login.
	/// </summary>
	private void OnUpdateSuccess(DorvaRo.Event e)
	{

		// -- 更新本地资源版本文件
		string verFile = App.ResUpdateMgr.CacheFolder + "/" + SysDef.RES_VERSION_FILE;
		
		App.ResMgr.Ver.Save(verFile);
		
		SysDef.version = App.ResMgr.Ver.ToString();
		
		// -- 重新加载资源索引文件
		App.ResMgr.ReloadResIdx();
		
		App.Notifier.SendNotification("CloseLoadingActionView");
		
		App.Instance.LoginSuccess();
	}

	/// <summary>
	/// Unzips only the first queued file; OnUnZipCompleted starts the next, so the files are
	/// unpacked one after another through the same temp folder.
	/// </summary>
	private void UnZipPckFiles()
	{
		if(this._pckFiles.Count > 0)
		{
			string filename = this._pckFiles[0];
			
			string tempFolder = App.ResUpdateMgr.CacheFolder + "/temp";
			
			if(!Directory.Exists(tempFolder))
			{
				Directory.CreateDirectory(tempFolder);
			}
			
			SharpZipToolkit.UnZipToFolderAsync(filename, tempFolder, OnUnZipCompleted);
		}
	}
	
	

}

/// <summary>
/// The name given here must match the one a handler was registered under, such as "ResUpdateCheck",
/// for OnResUpdateCheck to run.
/// </summary>
public class ResUpdateCheckEvent : DorvaRo.Event
{
	public ResUpdateCheckEvent(string name) : base(name)
	{
	}
}

/// <summary>
/// Raised as "UpdateSuccess" once every package is processed, which runs OnUpdateSuccess.
/// </summary>
public class UpdateSuccessEvent : DorvaRo.Event
{
	public UpdateSuccessEvent(string name) : base(name)
	{
	}
}
