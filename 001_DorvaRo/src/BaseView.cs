/*
 * Abstract base for UI views that supplies virtual lifecycle hooks, focus handling through
 * BFFocusNavigation, lookups of child controls by exact name, button and label helpers, and image
 * loading into RawImages. An image request tries four sources in order: the two static texture
 * dictionaries on UIManager, then a ".n" file under SysDef.LOCAL_PICTURE_CACHE, then an HTTP
 * download through BestHTTP. Images loaded with isDestroy are memory-cached and tracked in
 * _viewHttpTextures. ClearTextureMemeory runs from OnOpen, ReOpen and OnRemove; it empties the
 * shared caches once they pass a size limit and resets tracked images whose texture was destroyed
 * to the static default texture.
 */
using UnityEngine;
using System.Collections;
using DorvaRo;
using System.Collections.Generic;
using BestHTTP;
using System;
using System.IO;
using DG.Tweening;
using UnityEngine.UI;
using Horizon;
using Debug = UnityEngine.Debug;
using System.Threading;

/// <summary>
/// Base view.
/// </summary>
[RequireComponent(typeof(BFUIPanel))]
public abstract class BaseView : MonoBehaviour 
{

	/// <summary>
	/// The _bar_bg. 
	/// </summary>
	public static Texture _basebar_bg;

	public bool isPopView = false;

	public ViewInfo _currentViewInfo;

	public bool _BindBottomBack = true;

	public bool _isUnloadOnClose = false;// 当界面关闭时卸载


	/// <summary>
	/// To store the texture that use http request,
	///  when destory view , will clear this memory.
	/// </summary>
	private List<RawImage> _viewHttpTextures;

	#region Unity Callback

	/// <summary>
	/// A static lock shared by every view that serializes the thread-pool writes of downloaded
	/// image bytes into the disk cache.
	/// </summary>
	public static System.Object lockObj = new System.Object ();

	public ViewInfo CurrentViewOnfo {
		get {
			return _currentViewInfo;
		}
		set {
			_currentViewInfo = value;
		}
	}

	/// <summary>
	/// Init part, if you want, you can rewrite this.
	/// </summary>
	public virtual void Init (bool isAnimShow = true, bool isShowBlock = true, string actionName = null) { }

	public virtual void ViewBind () { }

	/// <summary>
	/// Registers this view under actionName with the notifier's UI register. It does nothing while
	/// App.Notifier is null.
	/// </summary>
	public void RegisterAction(string actionName)
	{
		if (App.Notifier == null) return;

		App.Notifier.UIRegister.RegisterViewComponent (actionName, this);
	}

	/// <summary>
	/// The node selected when the view gains focus, unless PlayerData.HeadControl is true.
	/// </summary>
	public DorvaRo.BFFocusNavigation defaultFocus;
	DorvaRo.BFFocusNavigation _focusNavigation;

	public void Awake()
	{
		// Views without a BFFocusNavigation return before the default-texture lookup, so only
		// views that have one fill _basebar_bg.
		_focusNavigation = GetComponent<DorvaRo.BFFocusNavigation>();

		if (_focusNavigation == null) return;

		// The field is static, so the scene lookup runs only until one view fills it. At that
		// point an object named "CommonDefaultTexture" carrying a BFRawImage has to be findable,
		// or the chained calls throw.
		if (_basebar_bg == null) {
			_basebar_bg = GameObject.Find ("CommonDefaultTexture").GetComponent<BFRawImage> ().mainTexture;
		}
	}

	public void Start()
	{
	}

	public void OnEnable()
	{
		// Runs on every enable, so the default focus is set again each time the view is
		// re-enabled.
		StartCoroutine (SetDefaultFocusCor ());
	}

	public IEnumerator SetDefaultFocusCor()
	{
		// Waits one frame before selecting the default focus. It is skipped when defaultFocus is
		// unassigned or head control is on.
		yield return 0;
		if (defaultFocus != null && PlayerData.HeadControl == false) {
			DorvaRo.BFFocusNavigation.SetSelectedNode (defaultFocus);
		}
	}

	public IEnumerator WaitForFirstFrame()
	{
		// Moves the whole hierarchy to the "NoRender" layer and then yields two frames. The layer
		// is not restored here, so the caller has to do that.
		Util.SetLayerRecursive(gameObject, LayerMask.NameToLayer("NoRender"));
		yield return null;
		yield return null;
	}
	#endregion

	#region View life cycle defined 

	/// <summary>
	/// Raises the create view event.
	/// </summary>
	public virtual void OnCreateView()
	{
	}

	/// <summary>
	/// Raises the open event.
	/// </summary>
	public virtual void OnOpen()
	{
		// Overrides that skip base.OnOpen also skip the texture cache cleanup.
		ClearTextureMemeory();
	}

	public virtual void ReOpen()
	{
		ClearTextureMemeory();
	}

	/// <summary>
	/// Raises the open animation start event.
	/// on begin open animation callback
	/// </summary>
	public virtual void OnOpenAnimStart()
	{

	}

	/// <summary>
	/// Raises the open animation end event.
	/// </summary>
	public virtual void OnOpenAnimEnd()
	{

	}

	/// <summary>
	/// Raises the close animation start event.
	/// </summary>
	public virtual void OnCloseAnimStart()
	{

	}

	/// <summary>
	/// Raises the close animation end event.
	/// </summary>
	public virtual void OnCloseAnimEnd()
	{
		DebugHelper.Log("ClearTextureMemeory : " + this.gameObject.name);
	}

	/// <summary>
	/// Raises the close event.
	/// </summary>
	public virtual void OnClose()
	{

	}

	/// <summary>
	/// Raises the remove event.
	/// </summary>
	public virtual void OnRemove()
	{
		ClearTextureMemeory ();
	}

	public virtual void OnUnload()
	{
	
	}

	/// <summary>
	/// Raises the open view event.
	/// </summary>
	public virtual void OnOpenView()
	{
		// Opening a view gives it focus, which also selects defaultFocus when head control is off.
		OnGetFocus();
	}

	/// <summary>
	/// Raises the close view event.
	/// </summary>
	public virtual void OnCloseView()
	{
		// Overrides that skip base.OnCloseView leave the game object alive.
		Destroy(gameObject);//close直接destroy，节省位数内存
	}

	/// <summary>
	/// Raises the get focus event.
	/// </summary>
	public void OnGetFocus()
	{
		// Fetched here as well in case Awake did not cache the component.
		if (_focusNavigation == null) {
			_focusNavigation = GetComponent<DorvaRo.BFFocusNavigation>();
		}
		if (_focusNavigation != null)
		{
			_focusNavigation.isFocusActive = true;

			if (PlayerData.HeadControl == false) {
				DorvaRo.BFFocusNavigation.SetSelectedNode (defaultFocus);
			}

		}
	}

	/// <summary>
	/// Raises the lost focus event.
	/// </summary>
	public void OnLostFocus()
	{
		if (_focusNavigation != null)
		{
			_focusNavigation.isFocusActive = false;
		}
	}


	#endregion

	#region  Help Api


	public RawImage AddTexture(string rawImageName, GameObject parentObj, string url, System.Action<Texture> callback = null, bool isFromLocal = false, bool isFromCache = false, bool isDestroy = true)
	{
		// Finds the child by exact name under parentObj. It logs and returns null when there is no
		// such child or it has no RawImage; otherwise it hands off to AddTexutre.
		RawImage imageControl = GetChildWight<RawImage> (rawImageName, parentObj);

		if (imageControl == null) {
			Debug.LogError ("Not contain RawImage Conmponent or not contain control name : " + rawImageName);
			return null;
		}

		AddTexutre (imageControl, url, callback, isFromLocal, isFromCache, isDestroy);

		return imageControl;
	}

	public RawImage AddTexture(GameObject imageObj, string url, System.Action<Texture> callback = null, bool isFromLocal = false, bool isFromCache = false, bool isDestroy = true)
	{
		// The same as the name-based overload, except that imageObj itself must carry the
		// RawImage.
		RawImage imageControl = imageObj.GetComponent<RawImage>();

		if (imageControl == null) {
			Debug.LogError ("This ( imageObj : " + imageObj.name + ") not contain RawImage, please use RawImage add or instead!");
			return null;
		}

		AddTexutre (imageControl, url, callback, isFromLocal, isFromCache, isDestroy);

		return imageControl;
	}


	/// <summary>
	/// Adds the texutre.
	/// </summary>
	/// <returns>The texutre.</returns>
	/// <param name="url">URL.</param>
	public RawImage AddTexutre(RawImage imageControl, string url, System.Action<Texture> callback = null, bool isFromLocal = false, bool isFromCache = false, bool isDestroy = true)
	{
		// With isDestroy, the default texture is shown as a placeholder until the real image
		// arrives. The same flag also decides whether the result is memory-cached and tracked for
		// cleanup.
		if (isDestroy) {
			imageControl.texture = _basebar_bg;
		}

		// An empty url leaves the default texture in place and returns without calling the
		// callback.
		if (string.IsNullOrEmpty (url)) {
			imageControl.texture = _basebar_bg;
			Debug.LogError ("Image url info is null !");
			return imageControl;
		}

		// Relative paths are prefixed with the local asset path unless isFromLocal is set; for
		// example "img/a.png" becomes SysDef.LOCAL_CACHE_ASSET_PATH + "img/a.png".
		if (!url.StartsWith ("http") && isFromLocal == false) {
			url = SysDef.LOCAL_CACHE_ASSET_PATH + url;
		}

		// The persistent cache is checked before the temp cache. A memory hit returns at once and
		// does not invoke the callback.
		if (UIManager.G_ViewPersistentClearCache.ContainsKey (url)) {
			imageControl.texture = UIManager.G_ViewPersistentClearCache [url];
			return imageControl;
		}

		if (UIManager.G_ViewHttpTexturesTempCache.ContainsKey (url)) {
			imageControl.texture = UIManager.G_ViewHttpTexturesTempCache [url];
			return imageControl;
		}


		// These are global BestHTTP settings, reapplied on every call that gets this far.
		HTTPManager.MaxConnectionPerServer = 4;
		HTTPManager.IsCachingDisabled = false;

		// A url shorter than 5 characters is only logged; loading goes on.
		if (url.Length < 5) {
			Debug.LogError ("url is error ! url = '" + url + "', length = " + url.Length);
		}

		if (!Directory.Exists (SysDef.LOCAL_PICTURE_CACHE)) {
			Directory.CreateDirectory (SysDef.LOCAL_PICTURE_CACHE);
		}
		int fileNameLength = 0;

		for (int i = url.Length - 1, t = 0; i >= 0; i--) {
			char key = url [i];
			if (key == '/') {
				t++;
				if (t == 3) {
					break;
				}
			}
			fileNameLength = url.Length - i;
		}

		// Slashes become underscores, giving "a_b_c.png" in the example.
		string localFileName = url.Substring (url.Length - fileNameLength, fileNameLength).Replace ('/', '_');

		string filePath = SysDef.LOCAL_PICTURE_CACHE + localFileName;
		// The extension is swapped for ".n", so the example is stored as "a_b_c.n". Urls whose
		// last three segments match, ignoring the extension, map to the same file.
		string resFile = Path.ChangeExtension (filePath, ".n");

		if (File.Exists (resFile)) {
			byte[] oldBytes = File.ReadAllBytes (resFile);

			// A 0x0 texture is created and LoadImage resizes it to the decoded image. The alpha is
			// then forced to 1 and the component is enabled so the picture actually shows.
			Texture2D tempTexture = new Texture2D (0, 0, TextureFormat.RGB24, false);
			tempTexture.LoadImage (oldBytes);

			imageControl.texture = tempTexture;
			imageControl.color = new Color (imageControl.color.r, imageControl.color.g, imageControl.color.b, 1f);

			if (!imageControl.enabled) {
				imageControl.enabled = true;
			}

			if (_viewHttpTextures == null) {
				_viewHttpTextures = new List<RawImage> ();
			}

			// Only isDestroy images are tracked and memory-cached; others keep their texture
			// through ClearTextureMemeory.
			if (isDestroy) {
				_viewHttpTextures.Add (imageControl);

				AddTextureToMemoryCache (url, tempTexture);
			}

			// For a disk hit the callback runs synchronously, before this method returns.
			if (callback != null) {
				callback (tempTexture);
			}

			return imageControl;	
		}

		// 从服务器中拉取
		var request = new HTTPRequest(new Uri(url),	(req, resp) =>
			{
				switch (req.State)
				{
					// The request finished without any problem.
					case HTTPRequestStates.Finished:

						if (resp.IsSuccess) {
							if (_viewHttpTextures == null) {
								_viewHttpTextures = new List<RawImage> ();
							}

							imageControl.texture = resp.DataAsTexture2D;

							// Only non-local loads are written to disk, and only for a view named
							// MainDetailsView or one whose parent is HomeVideoView, HomeMarketView
							// or RecommandView. For a BannerContentItem, the parent checked is
							// that of the enclosing BaseView. The same rule picks the persistent
							// cache in AddTextureToMemoryCache.
							if (!isFromLocal) {
								string parentName = string.Empty;

								if (transform.parent != null) {
									parentName = transform.parent.name;
								}

								if (transform.name == "BannerContentItem") {
									BaseView temp = transform.parent.GetComponentInParent<BaseView> ();

									if (temp != null) {
										parentName = temp.transform.parent.name;
									}
								}

								if (gameObject.name == "MainDetailsView" || parentName == "HomeVideoView" || parentName == "HomeMarketView" || parentName == "RecommandView")
								{
									// The file is written on a pool thread, and the existence
									// check skips the write once the file is there. The lock keeps
									// writes from different views from overlapping.
									ThreadPool.QueueUserWorkItem (new WaitCallback ((object state) => {
										string cacheFile = Path.ChangeExtension (filePath, ".n");
										if (!File.Exists (cacheFile)) {
											lock (lockObj) {
												File.WriteAllBytes (cacheFile, resp.Data);
											}

										}
									}));
								}
							}
							// The callback receives the texture already assigned to the RawImage;
							// caching happens afterwards.
							if (callback != null) {
								callback.Invoke (imageControl.texture);
							}

							if (isDestroy) {
								AddTextureToMemoryCache (url, resp.DataAsTexture2D);
								_viewHttpTextures.Add (imageControl);
							}

						} else {
							// A response that is not successful is only logged: the callback is
							// not called and the placeholder stays.
							Debug.LogWarning (string.Format ("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}", resp.StatusCode, resp.Message, resp.DataAsText));
						}
						break;

					// The request finished with an unexpected error. The request's Exception property may contain more info about the error.
					case HTTPRequestStates.Error:
						// Error, abort and both timeout states all report failure by passing null
						// to the callback.
						if (callback != null) {
							callback (null);
						}
						Debug.LogError ("Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
						break;

					// The request aborted, initiated by the user.
					case HTTPRequestStates.Aborted:
						if (callback != null) {
							callback (null);
						}
						Debug.LogWarning ("Request Aborted!");
						break;

					// Connecting to the server is timed out.
					case HTTPRequestStates.ConnectionTimedOut:
						if (callback != null) {
							callback (null);
						}
						Debug.LogError ("Connection Timed Out!");
						break;

					// The request didn't finished in the given time.
					case HTTPRequestStates.TimedOut:
						if (callback != null) {
							callback (null);
						}
						Debug.LogError ("Processing the request Timed Out!");
						break;
				}

			});
		// Send does not wait for the download, so the RawImage is returned still showing the
		// placeholder or its previous texture.
		request.Send();

		return imageControl;
	}

	public void AddTextureToMemoryCache(string url, Texture tex)
	{
		// Chooses the persistent or temp cache by the same view-name rule used for disk writes. If
		// the url is already present, the first texture stored stays.
		string parentName = string.Empty;

		if (transform.parent != null) {
			parentName = transform.parent.name;
		}

		if (transform.name == "BannerContentItem") {
			// GetComponentInParent starts at the parent itself, so this finds the nearest BaseView
			// above the banner item.
			BaseView temp = transform.parent.GetComponentInParent<BaseView> ();

			if (temp != null) {
				parentName = temp.transform.parent.name;
			}
		}

		if (gameObject.name == "MainDetailsView" || parentName == "HomeVideoView" || parentName == "HomeMarketView" || parentName == "RecommandView") {
			if (!UIManager.G_ViewPersistentClearCache.ContainsKey (url)) {
				UIManager.G_ViewPersistentClearCache.Add (url, tex);
			}
		} else {
			if (!UIManager.G_ViewHttpTexturesTempCache.ContainsKey (url)) {
				UIManager.G_ViewHttpTexturesTempCache.Add (url, tex);
			}
		}
	}

	public void ClearTextureMemeory()
	{
		// Once the persistent cache holds more than 70 entries, every texture in it is destroyed,
		// so any RawImage still showing one is left with a null texture.
		if (UIManager.G_ViewPersistentClearCache.Count > 70) {
			foreach (var item in UIManager.G_ViewPersistentClearCache.Values) {
				if (item != null) {
					Destroy (item);
				}
			}

			UIManager.G_ViewPersistentClearCache.Clear ();

			Resources.UnloadUnusedAssets ();
		}

		// Above 45 entries this only logs; the temp cache is emptied once it passes 50.
		if (UIManager.G_ViewHttpTexturesTempCache.Count > 45) {
			DebugHelper.Log ("Count : " + UIManager.G_ViewHttpTexturesTempCache.Count);
		}

		if (UIManager.G_ViewHttpTexturesTempCache.Count > 50) {
			foreach (var item in UIManager.G_ViewHttpTexturesTempCache.Values) {
				if (item != null) {
					Destroy (item);
				}
			}

			UIManager.G_ViewHttpTexturesTempCache.Clear ();

			Resources.UnloadUnusedAssets ();
		}

		// Resets this view's tracked images whose textures were just destroyed to the default
		// texture, then forgets them. Only images loaded since the last clear are covered.
		if (_viewHttpTextures == null)
			return;
		for (int i = 0; i < _viewHttpTextures.Count; i++) {
			if (_viewHttpTextures [i].texture == null) {
				_viewHttpTextures [i].texture = _basebar_bg;
			}
		}

		_viewHttpTextures.Clear ();
	}

	#endregion

	#region  GetChild 

	/// <summary>
	/// Gets the child.
	/// </summary>
	/// <returns>The child.</returns>
	/// <param name="controlName">Control name.</param>
	/// <param name="parent">Parent.</param>
	public GameObject GetChild(string controlName, GameObject parent)
	{
		return Util.GetObjectExactMatch (parent, controlName);
	}

	public GameObject GetChild(string controlName, Transform parent)
	{
		return Util.GetObjectExactMatch (parent.gameObject, controlName);
	}

	public GameObject GetChild(string controlName)
	{
		return Util.GetObjectExactMatch (this.gameObject, controlName);
	}

	/// <summary>
	/// Gets the child wight.
	/// </summary>
	/// <returns>The child wight.</returns>
	/// <param name="controlName">Control name.</param>
	/// <param name="parent">Parent.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public T GetChildWight<T>(string controlName, GameObject parent)
	{
		GameObject childObj = Util.GetObjectExactMatch (parent, controlName);

		// Returns default(T), which is null for component types, when no child has that exact
		// name.
		if (childObj == null)
			return default(T);

		return childObj.GetComponent<T> ();
	}

	public T GetChildWight<T>(string controlName, Transform parent)
	{
		GameObject childObj = Util.GetObjectExactMatch (parent.gameObject, controlName);

		if (childObj == null)
			return default(T);

		return childObj.GetComponent<T> ();
	}

	public T GetChildWight<T>(string controlName)
	{
		return GetChildWight<T> (controlName, this.gameObject);
	}
	#endregion

	#region Controls Operation API

	/// <summary>
	/// Sets the button click method.
	/// </summary>
	/// <returns>The button click method.</returns>
	/// <param name="btnObj">Button object.</param>
	/// <param name="method">Method.</param>
	// 当btnObj是某个按钮的时候使用该方法
	public BFButton SetBtnClickMethod(GameObject btnObj, System.Action method, object btnData = null)
	{
		if (btnObj == null) {
			Debug.LogError ("btnObj is null !");
			return null;
		}

		BFButton button = btnObj.GetComponent<BFButton>();

		if (button == null) {
			Debug.LogError ("button is null !");
			return null;
		}

		button.Data = btnData;

		// This replaces any earlier handler rather than adding to it.
		button.onClick = method;

		return button;
	}


	public BFButton SetBtnClickMethod(string buttonName, GameObject parent, System.Action method, object btnData = null, bool isClear = false)
	{
		GameObject buttonObj = GetChild (buttonName, parent);

		return SetBtnClickMethod (buttonObj, method, btnData);
	}

	/// <summary>
	/// Sets the button click method.
	/// </summary>
	/// <returns>The button click method.</returns>
	/// <param name="buttonName">Button name.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="notifyMessage">Notify message.</param>
	public BFButton SetBtnClickMethod(string buttonName, GameObject parent, string notifyMessage, object btnData = null)
	{
		GameObject buttonObj = GetChild (buttonName, parent);

		return SetBtnClickMethod (buttonObj, notifyMessage, btnData);
	}

	/// <summary>
	/// Sets the button click method.
	/// </summary>
	/// <returns>The button click method.</returns>
	/// <param name="btnObj">Button object.</param>
	/// <param name="notifyMessage">Notify message.</param>
	public BFButton SetBtnClickMethod(GameObject btnObj, string notifyMessage, object btnData = null)
	{
		if (btnObj == null) {
			Debug.LogError ("btnObj is null !");
			return null;
		}

		BFButton button = btnObj.GetComponent<BFButton>();

		if (button == null) {
			Debug.LogError ("button is null !");
			return null;
		}

		button.Data = btnData;

		// button.Data is read at click time, so a later SetBFButtonData call changes what the
		// notification carries.
		button.onClick = () => { 
			App.Notifier.SendNotification (notifyMessage, button.Data); 

		};

		return button;
	}

	/// <summary>
	/// Sets the label.
	/// </summary>
	/// <returns>The label.</returns>
	/// <param name="parentObj">Parent object.</param>
	/// <param name="controlName">Control name.</param>
	/// <param name="content">Content.</param>
	public Text SetLabel(GameObject parentObj, string controlName, string content, int charLimit = -1)
	{
		if (string.IsNullOrEmpty (controlName) || parentObj == null) {
			Debug.LogError ("labelName or parentObj can't be null or empty");
			return null;
		}

		Text text = GetChildWight<Text> (controlName, parentObj);

		if (text == null) {
			Debug.LogError ("Dont't contain Text Component! parent Name = " + parentObj + ", controlName :" + controlName);
			return null;
		}

		// A charLimit of -1 means no limit. Because the string is longer than the limit, the Clamp
		// call yields the limit itself; for example "abcdefgh" with limit 5 becomes "abcde..".
		if (charLimit != -1 && content != null) {
			if (content.Length > charLimit) {
				content = content.Substring (0, Mathf.Clamp (content.Length, content.Length, charLimit)).ToString () + "..";
			}
		}

		// A null content gives an empty label instead of leaving the old text.
		if (content == null) {
			text.text = string.Empty;
		} else {
			text.text = content;
		}

		return text;
	}

	/// <summary>
	/// Sets the button mention.
	/// </summary>
	/// <returns>The button mention.</returns>
	/// <param name="parentObj">Parent object.</param>
	/// <param name="controlName">Control name.</param>
	/// <param name="data">Data.</param>
	public BFButton SetBFButtonData(GameObject parentObj, string controlName, object data)
	{
		if (string.IsNullOrEmpty (controlName) || parentObj == null) {
			Debug.LogError ("labelName or parentObj can't be null or empty!");
			return null;
		}

		BFButton btn = GetChildWight<BFButton> (controlName, parentObj);

		if (btn == null) {
			Debug.LogError (" btn Don't contain BFButton Component! ");
			return null;
		}

		btn.Data = data;

		return btn;
	}

	public BFButton SetBFButtonData(GameObject obj, object data)
	{
		if (obj == null) {
			Debug.LogError ("labelName or parentObj can't be null or empty!");
			return null;
		}

		BFButton btn = obj.GetComponent<BFButton>();

		if (btn == null) {
			Debug.LogError (" btn Don't contain BFButton Component! ");
			return null;
		}

		btn.Data = data;

		return btn;
	}

	public void SetImageState(GameObject obj, bool isTrue)
	{
		if (obj == null)
			return;

		// Recursion stops at any object without a MaskableGraphic, so the descendants of such an
		// object are left untouched.
		MaskableGraphic graphic = obj.GetComponent<MaskableGraphic>();

		if (graphic == null)
			return;

		graphic.enabled = isTrue;

		foreach (Transform item in obj.transform) {
			SetImageState (item.gameObject, isTrue);
		}
	}
	#endregion
}
