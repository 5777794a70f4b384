/*
 * Holds one process-wide App object whose static properties expose the game's managers, and drives
 * startup and per-frame work for them. Create must run first; Start then builds the scene-bound
 * managers once, and coroutines run through the attached Main component. On resume,
 * OnApplicationPause may start ResourceInitCheck. That check settles the resource version,
 * prepares the index files and base packages, starts ResMgr and queues base2.pck for
 * uncompression; WaitForOpenFirstView then polls until ResMgr is ready before wiring the server
 * and UI. Update and LateUpdate forward ticks to the event, resource and game managers.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using DorvaRo;

public class App {
	public string Logs;

	private bool exit = false;
	private bool pause = false;
	/// <summary>
	/// Counts Update calls that got past the Exit and Pause guard, not engine frames.
	/// </summary>
	private long frameNum = 0;
	/// <summary>
	/// Only the first entry is read, and ResourceInitCheck appends it to Logs.
	/// </summary>
	public List<string> names = new List<string> ();

	DorvaRo.StageGameMgr scnMgr = new DorvaRo.StageGameMgr ();
	DorvaRo.ActorMgr actorMgr = new DorvaRo.ActorMgr ();
	DorvaRo.EntityMgr entityMgr = new DorvaRo.EntityMgr ();
	/// <summary>
	/// With _IsResourceInitStart this makes ResourceInitCheck run the full setup once. The Start
	/// flag is set while a check is in flight, and this one is set when WaitForOpenFirstView
	/// completes; after that, later calls only reopen the first view.
	/// </summary>
	bool _IsResourceInit = false;
	bool _IsResourceInitStart = false;
	Horizon.Resource.ResMgr resMgr = null;
	DorvaRo.Game game;
	Horizon.Resource.ResUpdateMgr _resUpdateMgr = new Horizon.Resource.ResUpdateMgr ();
	NotificationManager _notificationManager = new NotificationCenter ();
	private SougouMgr sougouMgr = new SougouMgr ();
	SkinManager skinManager;

	public static UnityEngine.Font CacheDefaultFont;

	#region Application
	/// <summary>
	/// Set by Create. The static properties below dereference it without a check, so they throw
	/// before Create runs, except ResMgr, which returns null.
	/// </summary>
	private static App app = null;
	public static App Instance{ 
		get{
			return app;
		}
	}

	public static bool	Exit{
		get{ 
			return app.exit; 
		} 
		set{ 
			app.exit = value; 
		} 
	}

	public static bool	Pause{
		get{ 
			return app.pause; 
		} 
		set{ 
			app.pause = value; 
		} 
	}

	public static long	FrameNum{
		get{ return app.frameNum; }
	}

	public Main Main{ get; set; }

	public static Horizon.Resource.ResMgr ResMgr{
		get{ if (app == null) {
				return null;
			}
			return app.resMgr; 
		}
	}

	public static DorvaRo.Game Game{
		get{ return app.game; }
	}

	public static DorvaRo.StageGameMgr SceneMgr{
		get{ return app.scnMgr; }
	}

	public static DorvaRo.ActorMgr ActorMgr{
		get{ return app.actorMgr; }
	}

	public static DorvaRo.EntityMgr EntityMgr{
		get{ return app.entityMgr; }
	}

	public static Horizon.Resource.ResUpdateMgr ResUpdateMgr{ 
		get{ return app._resUpdateMgr; }
	}

	public static SougouMgr SougouMgr{						
		get { return app.sougouMgr; }
	}

	public static SkinManager SkinMgr{
		get { 
			return app.skinManager; 
		}
	}

	DorvaRo.PckChecker pckChecker = new DorvaRo.PckChecker ();
	DownloadChecker downloaderChecker = new DownloadChecker ();
	/// <summary>
	/// Makes Start run once, even though ResourceInitCheck calls it on every pass.
	/// </summary>
	bool _isStart = false;

	public static DorvaRo.PckChecker PckCheckerMgr{
		get { return app.pckChecker; }
	}

	public static DownloadChecker DownloaderChecker{
		get {
			return app.downloaderChecker; 
		}
	}

	public static NotificationManager Notifier{
		get { return app._notificationManager; }
	}

    public static MJAudio.AudioManager AudioMgr
    {
        get { return MJAudio.AudioManager.instance; }
    }

    public static GameQualityManager QualityMgr
    {
        get { return MagicTtSingleton<GameQualityManager>.instance; }
    }

    DServerConnection server;
    public static DServerConnection Server{
		get {
			return app.server;
		}
	}
	MultiThreadUnCompressBase multiThreadUnZiper ;
	public static MultiThreadUnCompressBase MultiThreadDecompress{
		get {
			return app.multiThreadUnZiper;
		}
	}

	UncompressQueueManager uncompressQueueMgr;
	public UncompressQueueManager UncompressQueueMgr{
		get {
			return uncompressQueueMgr;
		}
	}

	UIManager uiMgr;
	public static UIManager UIMgr{
		get {
			return app.uiMgr;
		}
	}

	Horizon.CacheFileSystem cacheFileSys;
	public static Horizon.CacheFileSystem CacheFileSys{
		get {
			return app.cacheFileSys;
		}
	}

	ClientDataManager persistentManager;
	public static ClientDataManager DataMgr{
		get {
			return app.persistentManager;
		}
	}

	OTAUITextureManager otaUITextureManager;
	public static OTAUITextureManager OTAUITextureManager{
		get {
			return app.otaUITextureManager;
		}
	}
	DorvaRo.ProxyManager proxyMgr;
	public static DorvaRo.ProxyManager ProxyMgr {
		get{ 
			return app.proxyMgr;
		}
	}

	DorvaRo.EventMgr eventMgr = new DorvaRo.EventMgr ();
	public static DorvaRo.EventMgr EventMgr{
		get{ 
			return app.eventMgr;
		}
	}
	public static void Create(){
		app = new App ();
	}

	/// <summary>
	/// Shuts the managers down but keeps the instance, so static properties still return this App
	/// afterwards.
	/// </summary>
	public static void Destroy(){
		if (null != app) {
			app.Shutdown ();
		}
	}

	public static void AppQuit () {
	}

	bool _isLocalUnCompress = false;
	public void InitStartLua(){
	}

	public static void TestDebug(){
		var a = new DorvaRo.BaseLoaderParam ();
		a.ID = 3;
		Debug.LogError (a.ID);
	}
	#endregion

	public void Start() {
		if (_isStart) {
			return;
		}
		_isStart = true;
		// GetComponent on a null Find result throws, so objects named SkinBackground and Main must
		// exist in the loaded scene.
		skinManager = GameObject.Find ("SkinBackground").GetComponent<SkinManager>();
		DorvaRo.GraphicController gc = GameObject.Find ("Main").GetComponent<DorvaRo.GraphicController>();
		gc.Awake ();
		uncompressQueueMgr = new UncompressQueueManager ();

		DorvaRo.SysDef.Init ();
		DorvaRo.Singleton<DorvaRo.SettingDataController>.Instance.InitEnvironment ();
		GameObject mainNode = GameObject.Find ("Main");
		if (mainNode != null) {
			uiMgr = mainNode.AddComponent<UIManager> ();
		}
		eventMgr.Start ();
		server = DServerConnection.instance;
		InitServerConnectionCallback ();

		// Assigns through App.Instance rather than this, so Start has to run on the instance made
		// by Create.
		App.Instance.proxyMgr = new DorvaRo.ProxyManager ();
		cacheFileSys = new Horizon.CacheFileSystem ();
		_notificationManager.Init ();
        App.Instance.multiThreadUnZiper = new MultiThread7zper();
        App.Instance.multiThreadUnZiper.Init();

		game = new DorvaRo.Game ();
		game.Start ();
		persistentManager = new ClientDataManager ();
		StartCoroutine (EnterGame ());   // the client data (the device quality profile) is read at start
		otaUITextureManager = new OTAUITextureManager ();
		Services.PublicService.SendAndroidProxyToAndroid ();
	}

	/// <summary>
	/// Coroutines need a MonoBehaviour, so this forwards to Main; when Main is unset the routine
	/// never runs and null is returned.
	/// </summary>
	public Coroutine StartCoroutine(IEnumerator routine){
		if (this.Main != null) {
			return this.Main.StartCoroutine (routine);
		}
		return null;
	}

	public IEnumerator ResourceInitCheck() {
		// Start is guarded, so the managers are only built on the first pass.
		Start ();
		UIMgr.CloseAllViews ();
		UIMgr.CloseAllPopups ();
		UIMgr.HidePersistentView ("MainHeadView");
		int initFrameCount = Time.frameCount;
		// There are three cases: a check already in flight does nothing, a finished check only
		// waits for the first view again, and otherwise the full sequence below runs.
		if (!_IsResourceInitStart) {
			if (!_IsResourceInit) {
				_IsResourceInitStart = true;
				// The flag is set before this yield, so a second call arriving during this frame
				// sees a check in flight and returns.
				yield return null;
				Horizon.Resource.ResMgrConfig conf = new Horizon.Resource.ResMgrConfig ();
				conf.asset_map_file = "asset_map.txt";
				conf.bundle_map_file = "bundle_map.txt";
				conf.bundle_met_file = "bundle_met.txt";
				conf.atlas_met_file = "atlas_met.txt";
				// The cache folder is the res subfolder of the persistent data path, the same
				// folder PckResCheck uses.
				conf.loaderConf.local_res_url = Application.persistentDataPath;
				conf.loaderConf.cache_folder = Path.Combine (Application.persistentDataPath, "res");
				bool exists = System.IO.Directory.Exists(conf.loaderConf.local_res_url);
				Logs = (exists? "ex ": "notex ") + conf.loaderConf.local_res_url;
				if (names.Count > 0) {
					Logs += names[0];
				}

				ResVersionCheck (conf.loaderConf.cache_folder);

				PckResCheck (() => {
					// ResMgr is created once per App; a repeat pass reuses it and skips
					// Start(conf).
					if (resMgr == null) {
						resMgr = new Horizon.Resource.ResMgr ();
						resMgr.Start(conf);
					}
					// base2.pck is queued only after ResMgr has started, and WaitForOpenFirstView
					// starts only from that queue's callback.
					CheckBaseTwoPck(() => {
						Horizon.HDebug.Log("PckResCheck Finish");
						StartCoroutine(WaitForOpenFirstView(initFrameCount));
					});
				});
			}
			else {
				StartCoroutine(WaitForOpenFirstView(initFrameCount));
			}
		}
	}

	/// <summary>
	/// Polls once per frame until ResMgr exists and reports ready, then finishes setup. The flag
	/// changes below mark the check done, so later passes take the short path.
	/// </summary>
	public IEnumerator WaitForOpenFirstView(int startFrameCount) {
		int initEndFrameCount = Time.frameCount;
		while (ResMgr == null || !ResMgr.IsReady) {
			yield return null;
		}
		InitAfterDataReady ();
		_IsResourceInit = true;
		_IsResourceInitStart = false;
		GameObject mainCameraObj = GameObject.Find("Main") ;
		if (mainCameraObj != null) {
			MainCacheRoot cacheRootSript = mainCameraObj.GetComponent<MainCacheRoot> ();
			if (cacheRootSript != null) {
				cacheRootSript._headControl.SetActive (true);
			} else {
				Debug.LogError ("cacheRootSript is null!");
			}
		} else {
			Debug.LogError ("mainCameraObj is null!");
		}

		Notifier.SendNotification("RecevieVerticalVersionRedirectMsg");

		BestHTTP.HTTPManager.Setup();

		GALVETIXInputManager.Instance.EnableBrightness = true;
	}

	public void InitAfterDataReady() {

		// Only Android reads a host setting from the platform service; other platforms keep the
		// current SysDef URLs.
		if(Application.platform == RuntimePlatform.Android) {
			string horzionUrl = Services.PublicService.GetHorizonServiceURL();
			DorvaRo.HostUrlSetting hostUrlSetting = null;
			Debug.LogWarning(" ----------- horzionUrl : " + horzionUrl);
			if(!string.IsNullOrEmpty(horzionUrl)) {
				hostUrlSetting = JsonFx.Json.JsonReader.Deserialize<DorvaRo.HostUrlSetting>(horzionUrl);
				
				// The test ignores case and matches http anywhere. A hostname that already carries
				// a scheme (http or https) gets only a trailing slash, while a bare host gets the
				// http scheme prefixed and a trailing slash.
				if(hostUrlSetting.hostname.ToLower().Contains("http")) {
					DorvaRo.SysDef.HTTP_RESOURCE_SERVER_URL = hostUrlSetting.hostname.ToString() + "/";
				}
				else {
					DorvaRo.SysDef.HTTP_RESOURCE_SERVER_URL = "http://" + hostUrlSetting.hostname.ToString() + "/";
				}
				DorvaRo.SysDef.START_DEFAULT_URL = hostUrlSetting.nav_enter;
				DebugHelper.LogWarning(" ----------- SysDef.HTTP_RESOURCE_SERVER_URL : " + hostUrlSetting.hostname);
				DebugHelper.LogWarning(" ----------- SysDef.START_DEFAULT_URL : " + hostUrlSetting.nav_enter);
			}
			
			Debug.LogError("DServerConnection : " + Server.currentResourceServerUri);
		}
		// Runs on every platform, after the URL override above.
		server.Init ();
	}

	public void CheckBaseTwoPck(System.Action callback) {
		List<string> lisr = new List<string>();
		lisr.Add("base2.pck");
		// Queues this single package; the callback goes to the queue manager, which decides when
		// it fires.
		App.Instance.UncompressQueueMgr.UncompressQueueStart( lisr, callback);
		Debug.LogError ("public void CheckBaseTwoPck(System.Action callback)");
	}

	/// <summary>
	/// Stops the game, resources and events in that order and nulls them; the null checks in Update
	/// then skip them.
	/// </summary>
	public void Shutdown() {
		if(game != null) {
			game.Shutdown();
		}
		game = null;

		if(resMgr != null) {
			resMgr.Shutdown();
		}
		resMgr = null;

		if(eventMgr != null) {
			eventMgr.Shutdown();
		}
		eventMgr = null;
	}

	public void Update() {
		// Nothing advances while paused or exiting, frameNum included.
		if(Exit || Pause) {
			return;
		}
		
		// Each tick, events are processed before resources and game logic.
		if(eventMgr != null) {
			eventMgr.Update();
		}

		if(ResMgr != null) {
			ResMgr.Update();
		}

		if(Game != null) {
			Game.Update();
		}
		++frameNum;
	}

	public void LateUpdate() {
		// Unlike Update, this is not gated by Exit or Pause.
		if(Game != null) {
			Game.LateUpdate();
		}
	}

	public void OnGUI() {
		if(Exit || Pause) {
			return;
		}
	}

	public void OnLevelWasLoaded() {
		// Requires ResMgr to exist, which means the resource check must already have created it.
		ResMgr.OnLevelLoaded ();
	}

	#region ServerConnect Callback
	/// <summary>
	/// Points each DServerConnection callback at a handler below, so it must run after server is
	/// assigned in Start.
	/// </summary>
	void InitServerConnectionCallback () {
		server.connectSuccessCallBack = OnConnectSuccessCallback;		// server Connect finish
		server.connectErrorCallBack = OnConnectErrorCallback;			// error Call back
		server.apiErrorCallBack = OnApiErrorCallback;					// server api error
		server.showScreenLoading = OnShowScreenLoadingHandler;			// server showScreenLoading
		server.showRetryDialog = OnShowRetryDialogHandler;				// server show retry Dialog
		server.jsonReaderError = OnJsonReaderErrorHandler;				// server Json read error
	}

	void OnConnectSuccessCallback (object vo) {
		// server Connect finish
	}

	void OnConnectErrorCallback (string error) {
		// error Call back
	}

	void OnApiErrorCallback (ErrorVO vo) {
		// server api error
	}

	void OnShowScreenLoadingHandler (bool flag, bool alphaBlack = true) {
		// server showScreenLoading
	}

	void OnShowRetryDialogHandler(ConfirmationVO vo) {
	}

	void OnJsonReaderErrorHandler(string s) {
		// server Json read error
	}
	#endregion

	public void LoginSuccess() {
	}

	public IEnumerator EnterGame() {
		// Waits on DataMgr.Init through Main; if Main is unset, StartCoroutine returns null and
		// this yields a single frame.
		yield return Instance.StartCoroutine(DataMgr.Init());
	}

	public void HttpRequestFinishLoadScene (string sceneName) {
	}

	public void HttpRequestLoadHomeScene (string sceneName) {
	}

	public void ResVersionCheck(string cacheFolder)
	{
		// Keeps the larger of the built-in SysDef.version and the cached version file. If the
		// built-in value is lower, the cached value replaces SysDef.version; otherwise the
		// built-in value is written back, so an equal or newer build overwrites the file. A
		// missing file gets the built-in version, and a file that fails to load leaves both
		// unchanged.
		string verLocalFilePath = cacheFolder+"/"+SysDef.RES_VERSION_FILE;
		if(File.Exists(verLocalFilePath))
		{
			Horizon.Resource.ResVersion versionLocal = new Horizon.Resource.ResVersion ();
			if (!versionLocal.Load (verLocalFilePath)) {
				Horizon.Debug.Log ("ERROR:ResVersionCheck, load version file error!");
				return;
			}

			Horizon.Resource.ResVersion version = new Horizon.Resource.ResVersion ();
			version.Parse (SysDef.version);
			if(version.LessThan(versionLocal))
			{
				SysDef.version = versionLocal.ToString ();
			}
			else
				version.Save(verLocalFilePath);
		}
		else
		{
			Horizon.Resource.ResVersion version = new Horizon.Resource.ResVersion ();
			version.Parse (SysDef.version);
			version.Save(verLocalFilePath);
		}
	}

	public void PckResCheck(System.Action pckCheckFinishCallback)
	{
		// The assets and local folders point at the same assets subfolder. The SysDef JS and
		// picture cache paths are set here, before the coroutine starts.
		pckChecker.CacheResFolder = Path.Combine(Application.persistentDataPath, "res");
		pckChecker.AssetsResFolder = pckChecker.CacheResFolder+"/assets";
		pckChecker.LocalResFolder = pckChecker.CacheResFolder+"/assets";
		SysDef.LOCAL_JS_CACHE = pckChecker.CacheResFolder + "/JscData/";
		SysDef.LOCAL_PICTURE_CACHE = pckChecker.CacheResFolder + "/Pic/";
		StartCoroutine(WaitForPckResCheck(pckCheckFinishCallback));
	}

	public IEnumerator WaitForPckResCheck(System.Action pckCheckFinishCallback)
	{	

		ResUpdateMgr.CacheFolder = PckCheckerMgr.CacheResFolder;
		string configIndexFile = pckChecker.CacheResFolder+"/"+SysDef.CONFIG_INDEX_FILE;

		// The config index file goes through CreateNewBlankFile on every run; each file below is
		// created and registered in the index only when it is missing.
		Horizon.Resource.ResIdxToolkit.CreateNewBlankFile(configIndexFile);
		string assetMapFile = pckChecker.CacheResFolder+"/"+SysDef.ASSET_MAP_FILE;
		if(!File.Exists(assetMapFile)) {
			Horizon.Resource.ResIdxToolkit.CreateNewBlankFile(assetMapFile);
			Horizon.Resource.ResIdxToolkit.SetConfigIndexLineWithFile(configIndexFile, assetMapFile);
		}

		string bundleMapFile = pckChecker.CacheResFolder+"/"+SysDef.BUNDLE_MAP_FILE;
		if(!File.Exists(bundleMapFile)) {
			Horizon.Resource.ResIdxToolkit.CreateNewBlankFile(bundleMapFile);
			Horizon.Resource.ResIdxToolkit.SetConfigIndexLineWithFile(configIndexFile, bundleMapFile);
		}

		string bundleMetFile = pckChecker.CacheResFolder+"/"+ SysDef.BUNDLE_MET_FILE;
		if (!File.Exists(bundleMetFile)) {
			Horizon.Resource.ResIdxToolkit.CreateNewBlankFile(bundleMetFile);
			Horizon.Resource.ResIdxToolkit.SetConfigIndexLineWithFile(configIndexFile, bundleMetFile);
		}

		string bundleAnimFile = pckChecker.CacheResFolder+"/"+ SysDef.BUNDLE_ANIM_FILE;
		if (!File.Exists(bundleAnimFile)) {
			Horizon.Resource.ResIdxToolkit.CreateNewBlankFile(bundleAnimFile);
			Horizon.Resource.ResIdxToolkit.SetConfigIndexLineWithFile(configIndexFile, bundleAnimFile);
		}
		string bundleAtlaseFile = pckChecker.CacheResFolder+"/"+ SysDef.BUNDLE_ATLASE_FILE;
		if (!File.Exists(bundleAtlaseFile)) {
			Horizon.Resource.ResIdxToolkit.CreateNewBlankFile(bundleAtlaseFile);
			Horizon.Resource.ResIdxToolkit.SetConfigIndexLineWithFile(configIndexFile, bundleAtlaseFile);
		}

		// Loads the package config before IsLocalPckNeedUpdate is consulted below.
		pckChecker.InitPckConfigData();
		// On Android the packages sit inside the application package, so they are read through WWW
		// from streamingAssetsPath and written to the cache folder.
		if (Application.platform == RuntimePlatform.Android) { 

			string base1AssetsResFolder = pckChecker.CacheResFolder+"/base1.pck";
			DebugHelper.Log("Cache Folder1 ------: " + pckChecker.CacheResFolder);

			DebugHelper.Log("base1AssetsResFolder= " + base1AssetsResFolder);
			DebugHelper.Log("File.Exists (base1AssetsResFolder)= " + File.Exists (base1AssetsResFolder));

			if(!File.Exists(base1AssetsResFolder) || pckChecker.IsLocalPckNeedUpdate("base1.pck")) {
				Horizon.Debug.LogError ("Base1 Checke");
				string loadURL = Application.streamingAssetsPath + "/base1.pck";
				// The stale copy is deleted first, so the Append mode below writes into a fresh
				// file instead of after old bytes.
				if(File.Exists(base1AssetsResFolder)) {
					File.Delete(base1AssetsResFolder);
				}

				using (WWW w = new WWW (loadURL)) {
					Horizon.Debug.LogError ("Base1 Check 2");
					while (!w.isDone) {
						yield return null;
					}
					// A failed read is only logged; the check goes on and the finish callback
					// still runs.
					if (string.IsNullOrEmpty (w.error)) { 
						using (FileStream fs = new FileStream (base1AssetsResFolder, FileMode.Append)) {
							fs.Write (w.bytes, 0, w.bytes.Length);
						}
					} 
					else {
						Horizon.Debug.LogError (("222222" + w.error));
				
					}
				}
			}

			string base2AssetsResFolder = pckChecker.CacheResFolder+"/base2.pck";

			if(!File.Exists(base2AssetsResFolder) || pckChecker.IsLocalPckNeedUpdate("base2.pck")) {

				Horizon.Debug.LogError ("Base2 Check 1");

				if(File.Exists(base2AssetsResFolder))
				{
					File.Delete(base2AssetsResFolder);
				}
				string loadURL = Application.streamingAssetsPath + "/base2.pck";

				using (WWW w = new WWW (loadURL)) {
					Horizon.Debug.LogError ("Base2 Check 2");
					while (!w.isDone) {
						yield return null;
					}
					if (string.IsNullOrEmpty (w.error)) { 
						using (FileStream fs = new FileStream (base2AssetsResFolder, FileMode.Append)) {
							fs.Write (w.bytes, 0, w.bytes.Length);
						}
					} 
					else {
						Horizon.Debug.LogError (w.error);
					}
				}
			}
		}
			
		// base1.pck is uncompressed into the temp folder only when it needs an update. Otherwise
		// the finish callback runs at once, before InitIdxInfo below.
		if (Application.isMobilePlatform || _isLocalUnCompress) {
			if (pckChecker.IsLocalPckNeedUpdate ("base1.pck")) {
				string uncompressPath = pckChecker.CacheResFolder+"/"+"temp";
				if(!Directory.Exists(uncompressPath)) {
					Directory.CreateDirectory(uncompressPath);
				}
				pckChecker.UnCompressBaseOne(uncompressPath, ()=>{
					pckCheckFinishCallback(); 
				});
			}else
				pckCheckFinishCallback();
		}
		else
			pckCheckFinishCallback();
			
		downloaderChecker.InitIdxInfo (pckChecker.CacheResFolder);
		yield return null;
	}

	public void CleanCacheFolder() {
		string cacheFolder = string.Empty;
		cacheFolder = Path.Combine (Application.persistentDataPath, "res");
		// Removes only the files directly inside res; subfolders such as assets and temp are kept.
		if (Directory.Exists (cacheFolder)) {
			string[] files = Directory.GetFiles (cacheFolder);
			foreach (string file in files) {
				File.Delete (file);
			}
		}
	}

	public void OnApplicationPause(bool isPause) {
		DebugHelper.LogWarning ("App OnApplicationPause : " + isPause + ", " + Services.PublicService.GetOrientationMode());
		// Only a resume does anything; the pause case is ignored.
		if (isPause == false) {
			bool isConnect = Services.PublicService.GetGALVETIX5Connect();
			// The stored connect-way flag is null until the first resume, which records the
			// platform value and lets the check through. Later, a stored false with a platform
			// true flips the stored flag to true and blocks this resume's Android check; any other
			// combination passes the platform value through unchanged.
			if (GALVETIXInputManager.Instance.ConnectGALVETIX5Way != null) {
				if(!(bool)GALVETIXInputManager.Instance.ConnectGALVETIX5Way && isConnect) {
					GALVETIXInputManager.Instance.ConnectGALVETIX5Way = true;
					isConnect = false;
				}
			}else {
				GALVETIXInputManager.Instance.ConnectGALVETIX5Way = isConnect;
				isConnect = true;
			}

			// On Android the resource check runs only when the connect test passed and orientation
			// mode is on; other platforms run it on every resume.
			if (Application.platform == RuntimePlatform.Android) {
				if(!isConnect) return ;
				if(Services.PublicService.GetOrientationMode() == true) {
					StartCoroutine (ResourceInitCheck ());
					if(SettingController.instance != null) {
						SettingController.instance.RequestSetting();
					}
				}
			}
			else
				StartCoroutine (ResourceInitCheck ());
			// Reached only when the Android path did not return early.
			if (otaUITextureManager != null) {
				otaUITextureManager.OnApplicationResume(isPause);
			}
		}
	}
}
