/*
 * Manages screen navigation for a Unity UI. Full-screen views and popups each live on a stack of
 * ViewInfo records, and two name-keyed dictionaries hold persistent views and section views, which
 * are embedded inside another panel. A view object comes from one of three places: the canvas by
 * name, the pool of closed objects, or a fresh instance of a prefab cached from a UI asset,
 * Resources/UI or a live scene object. OpenStackInternal does the opening: it animates the old top
 * away, unwinds the stack to any earlier copy of the same view, pushes a new record and plays the
 * bring-in. It then syncs the bound persistent and section views and replays saved notifications
 * so the page can restore its data. Closing animates the panel out, and ViewCloseBack then
 * destroys the object or parks it for reuse. Awake must set _CanvasRoot before any view is
 * created, because creation returns null without it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Horizon;
using DorvaRo;
using System.Linq;
using Debug = UnityEngine.Debug;

/// <summary>
/// This class manages all operations which needed for view transition. 
/// </summary>
public class UIManager : MonoBehaviour, IBaseEventAction
{
    /// <summary>
    /// Parent for newly created views. OpenStackInternal points it at MainCanvas/PopRoot while a
    /// popup is created, then resets it to MainCanvas/Root. While it is null, CacheView and
    /// CreateView return null.
    /// </summary>
    private GameObject _CanvasRoot;

    /// <summary>
    /// Stack of full-screen views; its top is the current screen. Stacks are read both with
    /// Peek/Pop and by index, so scans like CheckViewExist see every entry, not just the top.
    /// </summary>
    private Horizon.Collections.Stack<ViewInfo> _views = new Horizon.Collections.Stack<ViewInfo>();
    /// <summary>
    /// Popup stack, kept apart from _views. Closing a popup never reopens the popup below it, and
    /// popups never change persistent or section views.
    /// </summary>
    private Horizon.Collections.Stack<ViewInfo> _popups = new Horizon.Collections.Stack<ViewInfo>();
    /// <summary>
    /// Persistent views keyed by the name passed to ShowPersistentView. Being a key here is all
    /// that IsPersistentViewShow and ViewCloseBack's removal check look at. Entries are dropped
    /// when the view is hidden.
    /// </summary>
    private Dictionary<string, ViewInfo> _persistentDict = new Dictionary<string, ViewInfo>();
    /// <summary>
    /// Section views keyed by name, each shown inside a parent panel. When a non-popup view opens,
    /// ShowBindSectionViewPanel hides the entries the new panel does not bind and drops them from
    /// here.
    /// </summary>
    private Dictionary<string, ViewInfo> _sectionDict = new Dictionary<string, ViewInfo>();
    //将prefab保存在Dictionary里
    private Dictionary<string, GameObject> _allSceneViewsOriginPool = new Dictionary<string, GameObject>();
    /// <summary>
    /// Closed view objects kept for reuse. ViewCloseBack adds every closed view not marked
    /// _isUnloadOnClose. CreateView takes the first inactive entry whose name matches, reactivates
    /// it and removes it from this list.
    /// </summary>
    private List<GameObject> _closeViewObjCachePoolList = new List<GameObject>();
    /// <summary>
    /// Scratch list of names to drop from a dictionary after a foreach over its Values has
    /// finished. Removing entries inside that loop would break the enumerator. Each bind pass
    /// clears the list before it returns.
    /// </summary>
    private List<string> _tempDictViewsName = new List<string>();

    /// <summary>
    /// Chooses the stack to operate on. PERSISTENT_VIEW takes the implicit value 2.
    /// OpenStackInternal, CloseStackInternal and CloseViewWithoutOpen log and return when given it.
    /// </summary>
    public enum VIEW_TYPE
    {
        VIEW = 0,
        POPUP = 1,
        PERSISTENT_VIEW,	
    }

    public static int viewIdTicks = 0;

    public static Dictionary<string, Texture> G_ViewHttpTexturesTempCache = new Dictionary<string, Texture>();
    public static Dictionary<string, Texture> G_ViewPersistentClearCache = new Dictionary<string, Texture>();

    /// <summary>
    /// Result of IsJustLeftStartView, which describes how deep the view stack is relative to the
    /// home tabs.
    /// </summary>
    public enum ViewStackPosition
    {
        Empty,
        Top,
        Inside,
    }

    /// <summary>
    /// Auto-property with its own hidden backing field; it is not the _allSceneViewsOriginPool
    /// dictionary that CacheView and CreateView use. Nothing in this class assigns it, so it stays
    /// null until code elsewhere sets it, and ClearGameObject checks for that null.
    /// </summary>
    public Dictionary<string, GameObject> AllSceneViewsOriginPool
    {
        get;
        set;
    }

    /// <summary>
    /// Auto-property with its own backing field, separate from _closeViewObjCachePoolList that
    /// CreateView and ViewCloseBack use; nothing in this class assigns it.
    /// </summary>
    public List<GameObject> CloseViewObjCachePoolList
    {
        get;
        set;
    }

    /// <summary>
    /// Has view open at the moment
    /// </summary>
    public bool HasViewOpen
    {
        get
        {
            // True as soon as any record is on the view stack, even one whose panel is still
            // animating in or out.
            return _views.Count > 0;
        }
    }

    /// <summary>
    /// Scans the view stack by index from Count-1 down to 0. It returns the horizontal data of the
    /// first record not already typed HomePageView, or null when every record is skipped or the
    /// stack is empty. The returned data is changed in place, so later callers see the new type.
    /// </summary>
    public HorizonalVersionData GetHorizonalVersionData()
    {
        DebugHelper.Log("GetHorizonalVersionData _views.Count == " + _views.Count);
        for (int i = _views.Count - 1; i >= 0; i--)
        {
            if (_views[i]._horizonalData != null)
            {
                DebugHelper.Log("GetHorizonalVersionData : _views.Count = " + _views.Count + ", type =" + _views[i]._horizonalData.type + ", subType = " + _views[i]._horizonalData.subType);
            }
            else
            {
                DebugHelper.Log("GetHorizonalVersionData : _views.Count = " + _views.Count + ", data == null !");
            }

            // A record already typed HomePageView is passed over, and the search moves to the next
            // index.
            if (_views[i]._horizonalData != null && _views[i]._horizonalData.type == (int)HorizonalVersionManager.PageType.HomePageView && _views[i]._horizonalData.type == (int) HorizonalVersionManager.PageType.HomePageView)
            {
                continue;
            }
            else if (_views[i]._horizonalData != null && _views[i]._horizonalData.type == -1 && _views[i]._horizonalData.subType == 1)
            {
                _views[i]._horizonalData.type = (int) HorizonalVersionManager.PageType.Special;
            }

            // Special and KaiXinMaiView both collapse to HomePageView before the data is returned.
            if (_views[i]._horizonalData != null && _views[i]._horizonalData.type == (int) HorizonalVersionManager.PageType.Special || _views[i]._horizonalData != null && _views[i]._horizonalData.type == (int) HorizonalVersionManager.PageType.KaiXinMaiView)
            {
                _views[i]._horizonalData.type = (int)HorizonalVersionManager.PageType.HomePageView;
            }

            // Returns at the first index not skipped, even when that record's data is null. Deeper
            // records are not examined in that case.
            return _views[i]._horizonalData;
        }

        return null;
    }


    /// <summary>
    /// 是否存在某一界面的标识
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public bool CheckViewExist(string name)
    {
        // A null name never matches. Otherwise this is a linear scan over every view record.
        // ViewCloseBack uses the result to decide whether a closed view is still on the stack.
        if (null == name)
        {
            return false;
        }

        for (int i = 0; i < _views.Count; i++)
        {
            if (_views[i].viewName != null && _views[i].viewName.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    public bool CheckPersistViewExist(string name)
    {
        // Dictionary.ContainsKey throws on a null key, so callers must pass a non-null name.
        if (_persistentDict.ContainsKey(name))
        {
            return true;
        }
        return false;
    }

    public bool CheckSectionViewExist(string name)
    {
        if(_sectionDict.ContainsKey(name))
        {
            return true;
        }
        return false;
    }

    public ViewStackPosition IsJustLeftStartView()
    {
        // Empty when no views are stacked, Inside when two or more are. With exactly one view the
        // result is Top only if that view is one of the four home tab names listed below; any
        // other single view also counts as Empty.
        if (_views.Count == 0)
        {
            return ViewStackPosition.Empty;
        }
        else if (_views.Count > 1)
        {
            return ViewStackPosition.Inside;
        }
        else
        {
            ViewInfo topView = _views.Peek();
            if (topView.viewName == "RecommandView"
                || topView.viewName == "HomeVideoView"
                || topView.viewName == "HomeMarketView"
                || topView.viewName == "HomeLocalView"
                )
            {
                return ViewStackPosition.Top;
            }
            return ViewStackPosition.Empty;
        }
    }

    /// <summary>
    /// Has popup open at the moment
    /// </summary>
    public bool HasPopupOpen
    {
        get
        {
            return _popups.Count > 0;
        }
    }

    void Awake()
    {
        //针对ios和android的分辨率配置，对全局大小进行变化  
        SetUIRootAdapter();

        // Looks up the canvas path, so this needs MainCanvas/Root to be active in the scene. If it
        // is not found, _CanvasRoot stays null and later view creation returns null.
        _CanvasRoot = GameObject.Find("MainCanvas/Root");
    }

    void Start()
    {
        Init();
    }

    public void ReInit()
    {
        // Awake runs again to find the canvas root anew. Then the view and popup stacks, the
        // persistent dictionary and the prefab pool are cleared. The section dictionary and the
        // pool of closed objects keep their entries, and no view gets close callbacks.
        Awake();
        _views.Clear();
        _popups.Clear();
        _persistentDict.Clear();
        _allSceneViewsOriginPool.Clear();
    }

    public void Init()
    {
        // Registering the observers is the only setup work; it runs from Start, after Awake has
        // found the canvas.
        ListNotificationString();
    }

    #region IBaseEventAction implementation

    public void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {

            case "open_common_connect_view":
                {

                    break;
                }
            case "close_common_connect_view":
                {

                    break;
                }
            case "anim_hide_all_ui_panel_view":
                {
                    break;
                }
            case "anim_show_all_ui_panel_view":
                {
                    break;
                }
            default:

                break;
        }
    }
    #endregion

    #region 通知coomand注册

    public List<string> ListNotificationString()
    {
        // Registers this manager with App.Notifier for the four names HandleNotification switches
        // on. The method returns null rather than a list.
        App.Notifier.RegisterObserver("open_common_connect_view", this);
        App.Notifier.RegisterObserver("close_common_connect_view", this);
        App.Notifier.RegisterObserver("anim_hide_all_ui_panel_view", this);
        App.Notifier.RegisterObserver("anim_show_all_ui_panel_view", this);

        return null;
    }
    #endregion

    /// <summary>
    /// Appends the view info on the stack of views
    /// </summary>
    /// <param name="info"></param>
    public void AddStackViewInfo(ViewInfo info)
    {
        // Only pushes the record. Nothing is created, animated or bound, so the caller owns the
        // panel's state.
        _views.Push(info);
    }

    public ViewInfo GetTopStackView()
    {
        // Returns null on an empty stack, which GetTopViewId turns into -1.
        if (_views.Count > 0)
            return _views.Peek();
        else
            return null;
    }

    public int GetTopViewId()
    {
        ViewInfo view = GetTopStackView();
        if (view == null)
        {
            return -1;
        }
        // The id comes from the top record only; -1 means no view is stacked.
        return view.viewId;
    }


    private void RemoveView(string name)
    {
        // Removes only the cached prefab. Instances already created from it are untouched.
        if (_allSceneViewsOriginPool.ContainsKey(name))
        {
            _allSceneViewsOriginPool.Remove(name);
        }
    }

    /// <summary>  
    /// 缓存 view  
    /// </summary>  
    /// <returns>The view.</returns>  
    /// <param name="name">Name.</param>  
    public GameObject CacheView(string name, LoadFinishCallback loadFinishCallback = null)
    {
        // Loads only when a canvas root exists and the name is not pooled yet. For an already
        // pooled name this returns null, not the pooled prefab, which is why CreateView checks the
        // pool first.
        if (_CanvasRoot != null && !_allSceneViewsOriginPool.ContainsKey(name))
        {
            // First tries a live scene object with this name; GameObject.Find only finds active
            // objects. If one is found, that object itself is stored as the template, and
            // CreateView later clones it.
            GameObject tempObj = GameObject.Find(name);
            if (tempObj == null)
            {
                // Falls back to the UI asset from App.ResMgr, then to Resources/UI/<name>. If
                // every lookup fails, the prefab overload gets null, logs a warning and returns
                // null.
                Horizon.Resource.AssetRef assetAsset = App.ResMgr.GetUIAsset(name);
                if (assetAsset != null)
                {
                    tempObj = assetAsset.Asset as GameObject;
                }
                else
                {
                    tempObj = Resources.Load("UI/" + name) as GameObject;
                }
            }

            return CacheView(tempObj);
        }

        return null;
    }

    /// <summary>  
    /// 加入prefab，这个prefab可以不在原始运行中挂载  
    /// </summary>  
    /// <param name="prefab"></param>  
    /// <returns></returns>  
    public GameObject CacheView(GameObject prefab)
    {
        // Entries are keyed by prefab.name, whatever name the caller asked for.
        if (_CanvasRoot == null || prefab == null)
        {
            Horizon.Debug.LogWarning("_uiRootPanel or prefab is null");
            return null;
        }
        // A key whose stored object compares equal to null (a destroyed Unity object) is removed
        // so that the new prefab can take its place.
        if (_allSceneViewsOriginPool.ContainsKey(prefab.name) && _allSceneViewsOriginPool[prefab.name] == null)
        {
            _allSceneViewsOriginPool.Remove(prefab.name);
        }
        // A live entry under the same name is kept, so a different prefab with that name does not
        // replace it. The pooled object is returned either way.
        if (!_allSceneViewsOriginPool.ContainsKey(prefab.name))
        {
            _allSceneViewsOriginPool.Add(prefab.name, prefab);
        }

        return _allSceneViewsOriginPool[prefab.name];
    }

    /// <summary>  
    /// 添加 View 根据名称  
    /// </summary>  
    /// <param name="name"></param>  
    /// <returns></returns>  
    private GameObject CreateView(string name, bool isSectionView = false)
    {
        if (name == null)
        {
            return null;
        }
        if (_CanvasRoot != null)
        {
            GameObject viewObj = null;
            string newname = name;
            // Only the last path segment names the object. Example: "Social/FriendView" searches
            // the canvas for "FriendView", and the result is renamed "FriendView". The prefab pool
            // lookup further down uses the full name.
            if (name.Contains("/"))
            {
                string[] strs = name.Split(new char[] { '/' });
                newname = strs[strs.Length - 1];
                viewObj = Util.GetObjectExactMatch(_CanvasRoot, newname);
            }
            else
            {
                viewObj = Util.GetObjectExactMatch(_CanvasRoot, name);
            }

            // A section view that is already active in the hierarchy is being shown somewhere
            // else. Discarding the match makes a new copy be made instead of moving that one.
            if (isSectionView && viewObj != null && viewObj.activeInHierarchy)
            {
                viewObj = null;
            }

            // A pooled closed object overrides any canvas match found above. Its name is compared
            // with the full requested name, and the entry is reactivated and taken off the pool,
            // so each pooled object is handed out once.
            for (int i = 0; i < _closeViewObjCachePoolList.Count; i++)
            {
                if (!_closeViewObjCachePoolList[i].activeInHierarchy && _closeViewObjCachePoolList[i].name == name)
                {
                    viewObj = _closeViewObjCachePoolList[i];
                    viewObj.SetActive(true);
                    _closeViewObjCachePoolList.RemoveAt(i);
                    break;
                }
            }

            // No reusable object was found, so a copy is instantiated: from the pooled prefab
            // under the full name, or from a freshly cached prefab under the short name. If
            // neither exists, the error is logged and null returned.
            if (viewObj == null)
            {
                
                if (_allSceneViewsOriginPool.ContainsKey(name))
                {
                    viewObj = GameObject.Instantiate(_allSceneViewsOriginPool[name]);
                }
                else
                {
                    viewObj = CacheView(newname);
                    if (viewObj == null)
                    {
                        Debug.LogError("Create ViewName : " + name + "is not exist in Hierarchy or Bundle, or Resources/UI !");
                        return null;
                    }
                    viewObj = GameObject.Instantiate(viewObj);
                }
                
            }

            if (viewObj == null)
            {
                Debug.LogError("Create ViewName : " + name + "is not exist in Hierarchy or Bundle, or Resources/UI !");
                return null;
            }

            // Setting the short name removes Unity's "(Clone)" suffix, so later name checks match
            // the view name: the close pool, the same-panel test in OpenStackInternal, and
            // IsViewShow.
            viewObj.name = newname;

            if (!viewObj.activeInHierarchy)
            {
                viewObj.SetActive(true);
            }

            // SetParent with worldPositionStays false keeps the prefab's local layout under the
            // new parent. SetAsLastSibling draws the view above the other children of the root.
            viewObj.GetComponent<RectTransform>().SetParent(_CanvasRoot.GetComponent<RectTransform>(), false);
            viewObj.transform.SetAsLastSibling();

            // OnCreateView and ViewBind run every time this returns an object, including reused
            // pooled objects. A missing BaseView only logs an error, and the object is still
            // returned.
            BaseView view = viewObj.GetComponent<BaseView>();
            if (view != null)
            {
                view.OnCreateView();
                view.ViewBind();
            }
            else
            {
                Debug.LogError("viewObj : '" + name + "' not contain BaseView Script");
            }

            return viewObj;
        }

        return null;
    }

    public void SetUIRootAdapter()
    {
    }

    IEnumerator StartTestView()
    {
        yield return null;
    }

    #region 常驻 设置域
    public GameObject ShowSectionView(GameObject sectionParent, string name)
    {
        // The first request creates and registers the section view. The second check catches a
        // failed creation, where there was no object or no BFUIPanel.
        if (!_sectionDict.ContainsKey(name))
        {
            AddSectionView(name);
        }

        if (!_sectionDict.ContainsKey(name))
        {
            Debug.LogError(name + " not contain BFUIPanel");
            return null;
        }

        ViewInfo info = _sectionDict[name];
        if (info != null && info.viewPanel != null)
        {
            BaseView baseView = info.viewPanel.gameObject.GetComponent<BaseView>();

            if (!info.viewPanel.IsShow)
            {
                // A bring-back sequence still playing from an earlier hide is completed before the
                // bring-in starts, so the close and open animations do not overlap.
                if (info.viewPanel.bringBackSequence != null && info.viewPanel.bringBackSequence.IsPlaying())
                {
                    info.viewPanel.bringBackSequence.Complete(false);
                }

                if (!info.viewPanel.gameObject.activeInHierarchy)
                {
                    info.viewPanel.gameObject.SetActive(true);
                }

                // OnOpen runs right after PlayBringIn is started. OnOpenAnimStart and
                // OnOpenAnimEnd arrive through the panel's callbacks.
                info.viewPanel.PlayBringIn(info.viewPanel._ShowViewDelay, () =>
                {
                    if (baseView != null)
                    {
                        baseView.OnOpenAnimStart();
                    }
                }, () =>
                {
                    if (baseView != null)
                    {
                        baseView.OnOpenAnimEnd();
                    }
                });

                if (baseView != null)
                {
                    baseView.OnOpen();
                }
            }
            else
            {
                // An already shown panel is not animated again; the view only gets ReOpen.
                if (baseView != null)
                {
                    baseView.ReOpen();
                }
            }
        }
        else
        {
            Debug.LogError("info != null && info.viewPanel != null && !info.viewPanel.IsShow -- " + name);
        }

        // Whether newly shown or reopened, the panel is moved under sectionParent and placed last
        // so it draws above its siblings there.
        info.viewPanel.gameObject.GetComponent<RectTransform>().SetParent(sectionParent.transform, false);
        info.viewPanel.transform.SetAsLastSibling();
        return info.viewPanel.gameObject;
    }

    private GameObject AddSectionView(string name)
    {
        if (!_sectionDict.ContainsKey(name))
        {
            // isSectionView is true, so CreateView will not reuse an object that is already active
            // elsewhere in the canvas.
            GameObject viewObj = this.CreateView(name, true);
            if (null == viewObj)
            {
                Debug.LogError("viewObj is null : " + viewObj);
                return null;
            }
            BFUIPanel viewPanel = viewObj.GetComponent<BFUIPanel>();
            if (null == viewPanel)
            {
                Debug.LogError("viewPanel name : " + name + " need BFUIPanel Script!");
                return null;
            }

            ViewInfo info = new ViewInfo();
            info.viewName = name;
            info.viewPanel = viewPanel;
            _sectionDict.Add(name, info);
            return viewObj;
        }
        else
        {
            // An existing entry returns its panel's object without creating anything.
            return _sectionDict[name].viewPanel.gameObject;
        }
    }

    public void HideSectionView(string name)
    {
        if (_sectionDict.ContainsKey(name))
        {
            ViewInfo info = _sectionDict[name];

            // A hidden panel returns early and keeps its dictionary entry. A shown panel starts
            // its close animation and is removed from _sectionDict right away, before the
            // animation ends.
            if (!info.viewPanel.IsShow)
            {
                return;
            }

            if (info.viewPanel != null)
            {
                this.ViewBringCloseBack(info);
            }
            else
            {
                Debug.LogError("_sectionDict not contain : " + name);
            }

            _sectionDict.Remove(name);
        }
    }

    /// <summary>
    /// Returns string.Empty when the panel is already hidden, so the caller leaves that entry
    /// alone. Otherwise it starts the close animation, and on its end the object moves back under
    /// the canvas root. The returned name lets the caller remove the entry after iteration. A name
    /// not in the dictionary comes back unchanged.
    /// </summary>
    private string HideSectionViewWithoutRemove(string name)
    {
        if (_sectionDict.ContainsKey(name))
        {
            ViewInfo info = _sectionDict[name];

            if (!info.viewPanel.IsShow)
            {
                return string.Empty;
            }

            GameObject sectionView = info.viewObj;
            if (info.viewPanel != null)
            {
                this.ViewBringCloseBack(info, () =>
                {
                    sectionView.GetComponent<RectTransform>().SetParent(this._CanvasRoot.transform, false);
                });
            }
            else
            {
                Debug.LogError("_sectionDict not contain : " + name);
            }
        }

        return name;
    }

    public void RemoveSectionView(string name)
    {
        if (_sectionDict.ContainsKey(name))
        {
            _sectionDict.Remove(name);
        }
    }

    public bool IsSectionViewShow(string name)
    {
        // Tests only whether the name is registered. A registered view that is still animating out
        // or already hidden is not checked here.
        if (_sectionDict.ContainsKey(name) == false)
        {
            return false;
        }
        return true;
    }

    public void ClearSectionView()
    {
        _sectionDict.Clear();
    }

    /// <summary>
    /// 互斥area的视图展示
    /// ShowMutexSectionView("SocialFriendListView", "SocialFollowView", "MessageDetailView");
    /// </summary>
    /// <param name="showName">展示area或sectionview的名字</param>
    /// <param name="mutexName">互斥area或sectionview的名字</param>
    /// <param name="bindViewNameIfhas">view绑定的area方式</param>
    public void ShowMutexSectionView(string showName, string mutexName, string bindViewNameIfhas)
    {
        // Handles three cases. If showName is already registered, the top view's id is bumped when
        // its panel is the section's parent, and nothing else happens. If mutexName is registered,
        // it is hidden and showName goes into the same parent panel. Otherwise showName is
        // attached to the top view, but only when that view is named bindViewNameIfhas. Example
        // from the summary: a shown SocialFollowView is swapped for SocialFriendListView in the
        // same panel; if neither exists and MessageDetailView is on top, the friend list is
        // attached to it.
        BFUIPanel viewPanel = null;
        if (_sectionDict.ContainsKey(showName))
        {
            ViewInfo info = _sectionDict[showName];
            viewPanel = info.viewObj.transform.parent.GetComponent<BFUIPanel>();
            ViewInfo topView = App.UIMgr.GetTopStackView();
            if (topView != null && topView.viewPanel == viewPanel)
            {
                topView.ViewIdIncrease();
            }
            return;
        }
        else if (_sectionDict.ContainsKey(mutexName))
        {
            ViewInfo info2 = _sectionDict[mutexName];
            // The mutex view's parent panel is captured even when the view itself is not shown. In
            // that case it is not hidden, but showName still goes into that panel below.
            viewPanel = info2.viewObj.transform.parent.GetComponent<BFUIPanel>();
            if (info2 != null && info2.viewPanel.IsShow)
            {
                this.HideSectionView(mutexName);
            }
        }

        if (viewPanel != null)
        {
            // Nothing happens when the parent panel is not shown. Otherwise its container's temp
            // bind list swaps mutexName for showName, so the list names the section the panel now
            // holds.
            if (viewPanel.IsShow == true)
            {
                BindSectionViewContainer bindP = viewPanel.GetComponent<BindSectionViewContainer>();
                if (bindP._bindTempSectionViewList.Contains(mutexName))
                {
                    bindP._bindTempSectionViewList.Remove(mutexName);
                }
                if (!bindP._bindTempSectionViewList.Contains(showName))
                {
                    bindP._bindTempSectionViewList.Add(showName);
                }

                ViewInfo topView = App.UIMgr.GetTopStackView();
                if (topView != null && topView.viewPanel == viewPanel)
                {
                    topView.ViewIdIncrease();
                }

                this.ShowSectionView(viewPanel.gameObject, showName);
            }
        }
        else
        {
            // Reached only when the mutex section was not registered. The top view gets a
            // BindSectionViewContainer if it lacks one, showName is added to its temp list, and
            // the section is shown inside the top view's panel.
            ViewInfo topView = _views.IsEmpty() ? null : _views.Peek();
            if (topView != null && topView.viewName == bindViewNameIfhas)
            {
                BindSectionViewContainer bindP = topView.viewPanel.GetComponent<BindSectionViewContainer>();
                if (bindP == null)
                {
                    bindP = topView.viewPanel.gameObject.AddComponent<BindSectionViewContainer>();
                }
                if (!bindP._bindTempSectionViewList.Contains(showName))
                {
                    bindP._bindTempSectionViewList.Add(showName);
                }
                topView.ViewIdIncrease();
                if (bindP != null)
                {
                    this.ShowSectionView(topView.viewPanel.gameObject, showName);
                }
            }
        }
    }

    private void ShowBindSectionViewPanel(BFUIPanel panel, BindSectionViewContainer bindPanel)
    {
        // Runs for every non-popup view that opens. Without a container, every shown section view
        // is hidden and dropped. With one, a section stays only if it is in BindSectionViewList
        // and its panel has _IsKeepSectionView set; every other shown section is hidden.
        if (bindPanel != null)
        {
            bindPanel.Init();
        }

        foreach (ViewInfo info in _sectionDict.Values)
        {
            if (bindPanel == null)
            {
                // Section views already hidden return an empty name and stay in the dictionary.
                string name = this.HideSectionViewWithoutRemove(info.viewName);
                if (!string.IsNullOrEmpty(name))
                {
                    _tempDictViewsName.Add(name);
                }
            }
            else if (bindPanel != null && (!bindPanel.BindSectionViewList.Contains(info.viewName) || !info.viewPanel._IsKeepSectionView))
            {
                string name = this.HideSectionViewWithoutRemove(info.viewName);
                if (!string.IsNullOrEmpty(name))
                {
                    _tempDictViewsName.Add(name);
                }
            }
        }

        // Entries are removed only after the foreach over _sectionDict.Values has finished.
        for (int i = 0; i < _tempDictViewsName.Count; i++)
        {
            if (_sectionDict.ContainsKey(_tempDictViewsName[i]))
            {
                _sectionDict.Remove(_tempDictViewsName[i]);
            }
        }

        if (bindPanel == null)
        {
            _tempDictViewsName.Clear();
            return;
        }

        if (_tempDictViewsName.Count > 0)
        {
            _tempDictViewsName.Clear();
        }

        // Every bound name is shown inside the opening panel. Missing ones are created, and ones
        // still shown just get ReOpen and are reparented.
        for (int i = 0; i < bindPanel.BindSectionViewList.Count; i++)
        {
            ShowSectionView(panel.gameObject, bindPanel.BindSectionViewList[i]);
        }
    }

    #endregion

    #region 常驻 DictView
    public GameObject ShowPersistentView(string name)
    {
        // Creates and registers the view on first use. Unlike a section view, it stays under the
        // canvas root that was current when it was created and is not reparented.
        if (!_persistentDict.ContainsKey(name))
        {
            AddPersistentView(name);
        }

        if (!_persistentDict.ContainsKey(name))
        {
            Debug.LogError("Persistent name is not exist in prefab or bundle");
            return null;
        }

        ViewInfo info = _persistentDict[name];

        if (info != null && info.viewPanel != null)
        {
            BaseView baseView = info.viewPanel.gameObject.GetComponent<BaseView>();

            // A hidden panel plays bring-in and gets OnOpen. A panel already shown gets only
            // ReOpen.
            if (!info.viewPanel.IsShow)
            {
                info.viewPanel.PlayBringIn(info.viewPanel._ShowViewDelay, () =>
                {
                    if (baseView != null)
                    {
                        baseView.OnOpenAnimStart();
                    }
                }, () =>
                {
                    if (baseView != null)
                    {
                        baseView.OnOpenAnimEnd();
                    }
                });

                if (baseView != null)
                {
                    baseView.OnOpen();
                }
            }
            else
            {
                if (baseView != null)
                {
                    baseView.ReOpen();
                }
            }
        }
        else
        {
            Debug.LogError("info != null && info.viewPanel != null && !info.viewPanel.IsShow -- " + name);
        }

        return info.viewPanel.gameObject;
    }

    private GameObject AddPersistentView(string name)
    {
        if (!_persistentDict.ContainsKey(name))
        {
            // Default CreateView, so an object with this name already active under the canvas is
            // adopted rather than copied.
            GameObject viewObj = this.CreateView(name);
            if (null == viewObj)
            {
                Debug.LogError("viewObj is null : " + viewObj);
                return null;
            }
            BFUIPanel viewPanel = viewObj.GetComponent<BFUIPanel>();
            if (null == viewPanel)
            {
                DebugHelper.LogError("viewPanel name : " + name + " need BFUIPanel Script!");
                return null;
            }

            ViewInfo info = new ViewInfo();
            info.viewName = name;
            info.viewPanel = viewPanel;
            _persistentDict.Add(name, info);
            return viewObj;
        }
        else
        {
            return _persistentDict[name].viewPanel.gameObject;
        }
    }

    /// <summary>
    /// Same contract as HideSectionViewWithoutRemove. Empty means the view was already hidden. The
    /// name means it is closing, or was never registered, and the caller may remove it. No
    /// reparenting is done here.
    /// </summary>
    private string HidePersistentViewWithoutRemove(string name)
    {
        if (_persistentDict.ContainsKey(name))
        {
            ViewInfo info = _persistentDict[name];

            if (!info.viewPanel.IsShow)
            {
                return string.Empty;
            }

            if (info.viewPanel != null)
            {
                this.ViewBringCloseBack(info);
            }
            else
            {
                Debug.LogError("_persistentDict not contain : " + name);
            }
        }

        return name;
    }

    public void HidePersistentView(string name)
    {
        if (_persistentDict.ContainsKey(name))
        {
            ViewInfo info = _persistentDict[name];

            // A hidden view keeps its entry. A shown one starts closing and is removed at once.
            if (!info.viewPanel.IsShow)
            {
                return;
            }

            if (info.viewPanel != null)
            {
                this.ViewBringCloseBack(info);
            }
            else
            {
                Debug.LogError("_persistentDict not contain : " + name);
            }
            _persistentDict.Remove(name);
        }
    }

    public void RemovePersistentView(string name)
    {
        if (_persistentDict.ContainsKey(name))
        {
            _persistentDict.Remove(name);
        }
    }

    public bool IsPersistentViewShow(string name)
    {
        // Reports only whether the name is registered, whatever its IsShow state.
        if (_persistentDict.ContainsKey(name) == false)
        {
            return false;
        }
        return true;
    }

    public void ClearPersistentView()
    {
        _persistentDict.Clear();
    }


    private void ShowBindViewPanel(BindPersistViewContainer bindPanel)
    {

        // Works like ShowBindSectionViewPanel, but only membership in BindPersistentViewList
        // decides which persistent views stay. Every bound name is then shown through
        // ShowPersistentView.
        if (bindPanel != null)
        {
            bindPanel.Init();
        }

        foreach (ViewInfo info in _persistentDict.Values)
        {
            if (bindPanel == null)
            {
                string name = this.HidePersistentViewWithoutRemove(info.viewName);
                if (!string.IsNullOrEmpty(name))
                {
                    _tempDictViewsName.Add(name);
                }
            }
            else if (bindPanel != null && !bindPanel.BindPersistentViewList.Contains(info.viewName))
            {
                string name = this.HidePersistentViewWithoutRemove(info.viewName);
                if (!string.IsNullOrEmpty(name))
                {
                    _tempDictViewsName.Add(name);
                }
            }
        }

        // Entries are dropped only after the loop over _persistentDict.Values, because removing
        // during it would break the enumerator.
        for (int i = 0; i < _tempDictViewsName.Count; i++)
        {
            if (_persistentDict.ContainsKey(_tempDictViewsName[i]))
            {
                _persistentDict.Remove(_tempDictViewsName[i]);
            }
        }

        if (bindPanel == null)
        {
            _tempDictViewsName.Clear();
            return;
        }

        if (_tempDictViewsName.Count > 0)
        {
            _tempDictViewsName.Clear();
        }

        for (int i = 0; i < bindPanel.BindPersistentViewList.Count; i++)
        {
            ShowPersistentView(bindPanel.BindPersistentViewList[i]);
        }
    }
    #endregion

    #region stack 堆栈相关的
    #region 底层逻辑
    private ViewInfo OpenStackInternal(string name, VIEW_TYPE viewType, string viewTitleName = null,
        bool keepShowPrevious = false, bool lastViewRemove = false, bool enableBlocker = false)
    {
        ViewInfo info = null;
        Horizon.Collections.Stack<ViewInfo> stack = null;
        // _CanvasRoot is switched so CreateView places the new object under the matching root. It
        // is set back to MainCanvas/Root on every path that reaches CreateView.
        if (viewType == VIEW_TYPE.VIEW)
        {
            stack = _views;
            _CanvasRoot = GameObject.Find("MainCanvas/Root");
        }
        else if (viewType == VIEW_TYPE.POPUP)
        {
            stack = _popups;
            _CanvasRoot = GameObject.Find("MainCanvas/PopRoot");
        }
        else
        {
            Horizon.Debug.Log("The VIEW_TYPE({0}) is not support now! ", viewType);
            return null;
        }

        // If the same view is already on top and shown, its existing record is returned. No new
        // record, animation or notification happens, and the confirmation dialogs below rely on
        // this to reuse an open popup.
        if (stack.Count > 0)
        {
            ViewInfo currentInfo = stack.Peek();
            if (currentInfo != null && currentInfo.viewName != null && currentInfo.viewName == name && currentInfo.viewPanel.IsShow)
            {
                _CanvasRoot = GameObject.Find("MainCanvas/Root");
                return currentInfo;
            }
        }

        Horizon.Debug.Log("OpenView(" + name + ", " + keepShowPrevious + ")");

        GameObject toViewObj = this.CreateView(name);
        _CanvasRoot = GameObject.Find("MainCanvas/Root");
        if (null != toViewObj)
        {
            BFUIPanel toShowViewPanel = toViewObj.GetComponent<BFUIPanel>();

            if (!string.IsNullOrEmpty(viewTitleName))
            {
                toShowViewPanel.SetViewName(viewTitleName);
            }

            // Unless keepShowPrevious is set, the current top plays its close animation. This is
            // skipped when it is the same object or already inactive. lastViewRemove also pops the
            // old top, so closing the new view will not return to it.
            if (!keepShowPrevious && stack.Count > 0)
            {
                BFUIPanel fromShowViewPanel = stack.Peek().viewPanel;
                if (fromShowViewPanel != null && fromShowViewPanel.name != toViewObj.name && fromShowViewPanel.gameObject != null && fromShowViewPanel.gameObject.activeSelf)
                {
                    ViewBringCloseBack(stack.Peek());
                }

                if (lastViewRemove)
                {
                    stack.Pop();
                }
            }

            // StackToView always unwinds _views, even for a popup. Example: with [Home, List,
            // Detail] and Detail on top, opening "List" pops Detail and the old List record.
            // oldInfo is then that List record, and the new List is pushed, leaving [Home, List].
            // Views popped here get no close callbacks.
            ViewInfo oldInfo = StackToView(name);
            info = new ViewInfo();
            info.viewName = name;
            info.viewPanel = toShowViewPanel;
            if (oldInfo != null)
            {
                // The earlier record's request list carries over, so its saved requests can be
                // replayed. For a first open the list is emptied.
                info.viewBindRequestDataList = oldInfo.viewBindRequestDataList;
            }
            else
            {
                info.viewBindRequestDataList.Clear();
            }
            stack.Push(info);

            BaseView baseView = toShowViewPanel.gameObject.GetComponent<BaseView>();
            baseView.CurrentViewOnfo = info;
            // A hidden panel plays bring-in and gets OnOpen. A panel already shown, such as a
            // reused object, gets only ReOpen.
            if (!toShowViewPanel.IsShow)
            {
                toShowViewPanel.PlayBringIn(info.viewPanel._ShowViewDelay, () =>
                {
                    if (baseView != null)
                    {
                        baseView.OnOpenAnimStart();
                    }
                }, () =>
                {
                    if (baseView != null)
                    {
                        baseView.OnOpenAnimEnd();
                    }
                });

                if (baseView != null)
                {
                    baseView.OnOpen();
                }
            }
            else
            {
                if (baseView != null)
                {
                    baseView.ReOpen();
                }
            }

            // For full views only, the new panel's bind containers decide which persistent and
            // section views stay on screen. A panel with no containers hides all of them.
            if (viewType != VIEW_TYPE.POPUP)
            {
                BindPersistViewContainer bindPanel = toShowViewPanel.GetComponent<BindPersistViewContainer>();
                ShowBindViewPanel(bindPanel);

                BindSectionViewContainer bindSP = toShowViewPanel.GetComponent<BindSectionViewContainer>();
                ShowBindSectionViewPanel(toShowViewPanel, bindSP);
            }

            #region 这里发送一个恢复绑定数据，让页面能恢复之前的数据
            // With vertical data, VerticalRedirectOneMsg is sent first, then every request not
            // marked isMutexVerticalData is replayed. Without it, every saved request is replayed,
            // but only when IsRequestDataTimeout returns true.
            if (oldInfo != null)
            {
                if (oldInfo._verticalData != null)
                {
                    App.Notifier.SendNotification("VerticalRedirectOneMsg", oldInfo._verticalData);

                    List<ViewBindRequestData> dataList = oldInfo.viewBindRequestDataList;
                    if (dataList != null)
                    {
                        for (int i = 0; i < dataList.Count; i++)
                        {
                            ViewBindRequestData viewBindData = dataList[i];
                            if (!viewBindData.isMutexVerticalData)
                            {
                                App.Notifier.SendNotification(viewBindData.NotifyMessage, viewBindData.Data);
                            }
                        }
                    }
                }
                else
                {
                    List<ViewBindRequestData> dataList = oldInfo.viewBindRequestDataList;

                    if (dataList != null && oldInfo.IsRequestDataTimeout())
                    {
                        for (int i = 0; i < dataList.Count; i++)
                        {
                            ViewBindRequestData viewBindData = dataList[i];
                            DebugHelper.Log("----Bind Data : " + oldInfo.viewName + " ViewBindData - " + viewBindData.NotifyMessage + ", Data-" + viewBindData.Data);
                            App.Notifier.SendNotification(viewBindData.NotifyMessage, viewBindData.Data);
                        }
                    }
                }
            }
            #endregion
            // Full views also send BindBackButtonState with the view's _BindBottomBack flag, so
            // the back button matches the new top.
            toShowViewPanel.UpdateViewName();
            if (viewType == VIEW_TYPE.VIEW)
            {
                App.Notifier.SendNotification("BindBackButtonState", baseView._BindBottomBack);
            }
        }
        else
        {
            // Creation failed, so the current top record is popped without animation and its saved
            // data replayed by the same rules as above. The method then returns null.
            if (stack.Count > 0)
            {
                ViewInfo info1 = stack.Peek();
                if (stack.Count > 0)
                {
                    stack.Pop();
                }

                if (info1 != null)
                {
                    if (info1._verticalData != null)
                    {
                        App.Notifier.SendNotification("VerticalRedirectOneMsg", info1._verticalData);

                        List<ViewBindRequestData> dataList = info1.viewBindRequestDataList;
                        if (dataList != null)
                        {
                            for (int i = 0; i < dataList.Count; i++)
                            {
                                ViewBindRequestData viewBindData = dataList[i];
                                if (!viewBindData.isMutexVerticalData)
                                {
                                    DebugHelper.Log("----Bind Data : " + info1.viewName + " ViewBindData - " + viewBindData.NotifyMessage + ", Data-" + viewBindData.Data);
                                    App.Notifier.SendNotification(viewBindData.NotifyMessage, viewBindData.Data);
                                }
                            }
                        }
                    }
                    else
                    {
                        List<ViewBindRequestData> dataList = info1.viewBindRequestDataList;
                        if (dataList != null && info1.IsRequestDataTimeout())
                        {
                            for (int i = 0; i < dataList.Count; i++)
                            {
                                ViewBindRequestData viewBindData = dataList[i];
                                DebugHelper.Log("----Bind Data : " + info1.viewName + " ViewBindData - " + viewBindData.NotifyMessage + ", Data-" + viewBindData.Data);
                                App.Notifier.SendNotification(viewBindData.NotifyMessage, viewBindData.Data);
                            }
                        }
                    }
                }
            }
        }


        return info;
    }
    public ViewInfo StackToView(string name, bool containSelf = false)
    {
        // Counting matches first means an absent name leaves the stack untouched and returns null.
        var selected = from e in _views where e.viewName != null && e.viewName.Equals(name) select e;

        if (selected.Count() <= 0)
            return null;

        ViewInfo info = null;
        // Pops each record above the match. With containSelf the match stays on top; otherwise it
        // is popped as well. Because a match exists, info always ends as the matched record.
        while (_views.Count > 0)
        {
            if (_views.Peek().viewName == name)
            {
                // we found the viewName
                info = _views.Peek(); // 保存向上的重开此页面的参数to new view

                if (!containSelf)
                {
                    _views.Pop();
                }
                break;
            }

            // 保存向上的重开此页面的参数to new view
            info = _views.Peek(); // 保存向上的重开此页面的参数to new view
            _views.Pop();
        }


        return info;
    }

    private void CloseStackInternal(VIEW_TYPE viewType)
    {
        Horizon.Collections.Stack<ViewInfo> stack = null;
        if (viewType == VIEW_TYPE.VIEW)
        {
            stack = _views;
        }
        else if (viewType == VIEW_TYPE.POPUP)
        {
            stack = _popups;
        }
        else
        {
            Horizon.Debug.Log("The VIEW_TYPE is not support now! ");
            return;
        }

        // The top record is popped before its close animation starts. By the time ViewCloseBack
        // checks the stack at animation end, the view is no longer counted.
        if (stack.Count > 0)
        {
            ViewInfo info = stack.Peek();
            stack.Pop();

            ViewBringCloseBack(info);
        }

        // Closing a popup stops here; the popup below is not reopened.
        if (viewType == VIEW_TYPE.POPUP)
        {
            return;
        }

        // The new top is reopened through OpenView. That reuses it if it is still shown; otherwise
        // its record is replaced and its saved requests replayed. Example: closing Detail in
        // [Home, Detail] animates Detail out and rebuilds Home's record. When no view remains,
        // OpenHomeHeadView is sent.
        if (stack.Count > 0)
        {
            ViewInfo infoTemp = stack.Peek();
            if (viewType == VIEW_TYPE.VIEW)
            {
                this.OpenView(infoTemp.viewName);
            }
        }
        else
        {
            if (_views.Count > 0)
            {
                ViewInfo info = _views.Peek();
                if (info.viewPanel != null)
                {
                    info.viewPanel.UpdateViewName();
                }
            }
            else if (_views.Count == 0)
            {
                //打开主框架中的home_head_view
                App.Notifier.SendNotification("OpenHomeHeadView");
            }
        }
    }

    private void UnBlockUiIfNeeded()
    {
    }

    #endregion

    #region view 打开和关闭

    public ViewInfo OpenView(string name, string viewTitleName = null, bool keepShowPrevious = false, bool lastViewRemove = false)
    {
        ViewInfo info = this.OpenStackInternal(name, VIEW_TYPE.VIEW, viewTitleName, keepShowPrevious, lastViewRemove);

        return info;
    }

    public void CloseView()
    {
        Horizon.Debug.Log("OnCloseView");

        this.CloseStackInternal(VIEW_TYPE.VIEW);
    }

    public void CloseViewWithoutOpen(VIEW_TYPE viewType = VIEW_TYPE.VIEW)
    {
        // Closes the top record with animation but never reopens the one below, and never sends
        // OpenHomeHeadView.
        Horizon.Collections.Stack<ViewInfo> stack = null;
        if (viewType == VIEW_TYPE.VIEW)
        {
            stack = _views;
        }
        else if (viewType == VIEW_TYPE.POPUP)
        {
            stack = _popups;
        }
        else
        {
            Horizon.Debug.Log("The VIEW_TYPE is not support now! ");
            return;
        }

        if (stack.Count > 0)
        {
            ViewInfo info = stack.Peek();
            ViewBringCloseBack(info);
            stack.Pop();
        }
    }

    public void CloseToView(string name)
    {
        Horizon.Debug.Log("CloseToView: " + name);
        // Views above the named one are popped and closed at once, without animation. If the name
        // is not on the stack, the loop empties the whole view stack before the warning is logged.
        while (_views.Count > 0)
        {
            if (_views.Peek().viewName.Equals(name))
            {
                // OpenView on the found name reuses the view if it is still shown, otherwise
                // rebuilds its record.
                this.OpenView(name);

                return;
            }

            ViewCloseBack(_views.Pop());
        }

        Horizon.Debug.LogWarning("Warning: View " + name + " is not in the view stack!!!!");
    }
    /// <summary>
    /// Close all the views on stack. Normally, at initialization stage.
    /// </summary>
    public void CloseAllViews()
    {
        // Each record is popped and its panel marked not shown, so ViewCloseBack deactivates the
        // object. Closing has no animation. Records with a null name are popped but not closed.
        while (_views.Count > 0)
        {
            ViewInfo info = _views.Pop();

            if (info != null && info.viewName != null)
            {
                info.viewPanel.SetShowState(false);
                ViewCloseBack(info);
            }
        }


    }

    /// <summary>
    /// Returns the panel of the view if it is on the stack.
    /// </summary>
    /// <param name="viewName">View name.</param>
    public BFUIPanel GetInSceneView(string viewName)
    {
        // Returns the panel of the first record, by index, whose viewName matches.
        for (int i = 0; i < _views.Count; i++)
        {
            if (_views[i].viewName.Equals(viewName))
            {
                return _views[i].viewPanel;
            }
        }

        return null;
    }

    public BFUIPanel GetActiveView()
    {
        // Returns the top view's panel, or null on an empty stack.
        if (_views.Count == 0)
            return null;
        else
            return _views.Peek().viewPanel;
    }

    #endregion

    #region popup 打开和关闭
    public ViewInfo OpenPopup(string name, string viewTitleName = null, bool keepShowPrevious = false, bool lastViewRemove = false)
    {
        // The popup is parented under MainCanvas/PopRoot. It shares OpenStackInternal's unwinding,
        // which acts on _views.
        return this.OpenStackInternal(name, VIEW_TYPE.POPUP, viewTitleName, keepShowPrevious, lastViewRemove);
    }

    public void ClosePopup()
    {
        // Pops and animates only the top popup.
        this.CloseStackInternal(VIEW_TYPE.POPUP);

        UnBlockUiIfNeeded();
    }

    public void CloseToPopup(string name)
    {
        Horizon.Debug.Log("CloseToView: " + name);
        // Unlike CloseToView, the named popup is itself popped and closed. OpenPopup then opens it
        // again as a new record. If the name is never found, every popup has been closed.
        while (_popups.Count > 0)
        {
            ViewInfo info = _popups.Pop();
            ViewCloseBack(info);

            if (info.viewName.Equals(name))
            {
                OpenPopup(name);

                UnBlockUiIfNeeded();
                return;
            }
        }

        UnBlockUiIfNeeded();
        Horizon.Debug.LogWarning("Warning: View " + name + " is not in the view stack!!!!");
    }

    public void CloseAllPopups()
    {
        // Every popup is marked not shown and closed without animation.
        while (_popups.Count > 0)
        {
            ViewInfo info = _popups.Pop();
            Debug.LogError("CloseAllPopups : " + info.viewName);

            if (info != null)
            {
                info.viewPanel.SetShowState(false);
                ViewCloseBack(info);
            }
        }

        UnBlockUiIfNeeded();
    }

    public GameObject GetInScenePopup(string popupName)
    {
        // Returns the object of the first popup, by index, whose name matches.
        for (int i = 0; i < _popups.Count; i++)
        {
            if (_popups[i].viewName.Equals(popupName))
            {
                return _popups[i].viewPanel.gameObject;
            }
        }

        return null;
    }

    public GameObject GetActivePopup()
    {
        // Returns the top popup's object, or null when none is open.
        if (_popups.Count == 0)
            return null;
        else
            return _popups.Peek().viewPanel.gameObject;
    }

    #endregion

    #region Bring close back 动画

    /// <summary>
    /// Final close step, with no animation. The object is deactivated only if the panel already
    /// reports not shown. OnClose always runs. OnRemove runs only when the name is on neither the
    /// view stack nor either dictionary. After that the object is destroyed (with OnUnload first)
    /// or added to the close pool for CreateView. Without a BaseView, only the deactivation happens
    /// and nothing is pooled.
    /// </summary>
    private void ViewCloseBack(ViewInfo backViewPanelInfo)
    {
        if (backViewPanelInfo.viewPanel == null)
        {
            return;
        }

        BaseView backView = backViewPanelInfo.viewPanel.gameObject.GetComponent<BaseView>();

        if (!backViewPanelInfo.viewPanel.IsShow && backViewPanelInfo.viewPanel.gameObject.activeInHierarchy)
        {
            backViewPanelInfo.viewPanel.gameObject.SetActive(false);
        }

        if (backView != null)
        {
            backView.OnClose();

            if (!this.CheckViewExist(backViewPanelInfo.viewName) && !this.CheckPersistViewExist(backViewPanelInfo.viewName) && !this.CheckSectionViewExist(backViewPanelInfo.viewName))
            {
                backView.OnRemove();
            }

            if (backView._isUnloadOnClose)
            {
                backView.OnUnload();
                Destroy(backView.gameObject);
            }
            else
            {
                _closeViewObjCachePoolList.Add(backView.gameObject);
            }
        }
    }

    private void ViewBringCloseBack(ViewInfo bringBackView, Horizon.Action animEndCallback = null)
    {
        if (bringBackView.viewPanel == null)
        {
            return;
        }
        BaseView backView = bringBackView.viewPanel.gameObject.GetComponent<BaseView>();

        // When the close animation ends, three steps run in order: OnCloseAnimEnd, the caller's
        // callback (a section view uses it to return to the canvas root), then ViewCloseBack.
        bringBackView.viewPanel.PlayBringBack(() =>
        {
            if (backView != null)
            {
                backView.OnCloseAnimStart();
            }
        }, () =>
        {
            if (backView != null)
            {
                backView.OnCloseAnimEnd();
            }

            if (animEndCallback != null)
            {
                animEndCallback();
            }

            ViewCloseBack(bringBackView);
        });
    }
    #endregion


    #endregion

    #region popup 框体
    public void ShowConfirmationOkCancelClose(string title, string subtitle, bool isEnableBlocker, BasePopupView.PopupView_Type popupType, string okLabel, string cancelLabel, Horizon.Action<BasePopupView.CALLBACK_BUTTON, object> callback)
    {
        // Opens the ConfirmationCloseView popup and passes the texts, type and callback to its
        // ConfirmationUI. If the dialog is already the top popup and shown, the same instance is
        // re-parameterized.
        ViewInfo info = this.OpenStackInternal("ConfirmationCloseView", VIEW_TYPE.POPUP);

        if (info != null)
        {
            ConfirmationUI confView = info.viewPanel.GetComponent<ConfirmationUI>();
            if (confView != null)
            {
                confView.SetParameters(title, subtitle, popupType, okLabel, cancelLabel, callback);
            }
        }
    }

    public GameObject ShowConfirmationOkCancel(string title, string subtitle, bool isEnableBlocker, BasePopupView.PopupView_Type popupType, string okLabel, string cancelLabel, Horizon.Action<BasePopupView.CALLBACK_BUTTON, object> callback)
    {
        // Opens ConfirmationView and configures its ConfirmationUI. The dialog object is returned
        // to the caller.
        ViewInfo info = this.OpenStackInternal("ConfirmationView", VIEW_TYPE.POPUP);

        if (info != null)
        {
            ConfirmationUI confView = info.viewPanel.GetComponent<ConfirmationUI>();
            if (confView != null)
            {
                confView.SetParameters(title, subtitle, popupType, okLabel, cancelLabel, callback);
            }
        }

        return info.viewPanel.gameObject;
    }

    public GameObject ShowConfirmationOkCancel(string title, string subtitle, bool isEnableBlocker, BasePopupView.PopupView_Type popupType, string okLabel, string cancelLabel, Horizon.Action<BasePopupView.CALLBACK_BUTTON, object> callback, float rootYPosition)
    {
        // Same as the previous overload, but also passes true and rootYPosition so the dialog's
        // vertical position can be set.
        ViewInfo info = this.OpenStackInternal("ConfirmationView", VIEW_TYPE.POPUP);

        if (info != null)
        {
            ConfirmationUI confView = info.viewPanel.GetComponent<ConfirmationUI>();
            if (confView != null)
            {
                confView.SetParameters(title, subtitle, popupType, okLabel, cancelLabel, callback, true, rootYPosition);
            }
        }

        return info.viewPanel.gameObject;
    }
    #endregion

    public bool IsViewShow(string viewName)
    {
        // Matches on the panel object's name, which CreateView set to the short name, not on
        // viewName. Returns the IsShow state of the first match.
        for (int i = 0; i < _views.Count; i++)
        {
            if (_views[i].viewPanel != null && _views[i].viewPanel.name == viewName)
            {
                return _views[i].viewPanel.IsShow;
            }
        }

        return false;
    }

    public bool IsViewShowingAnim()
    {
        // True when any stacked view is still in its show animation, not only the top one.
        for (int i = 0; i < _views.Count; i++)
        {
            if (_views[i].viewPanel.IsInShowingAnim)
            {
                return true;
            }
        }

        return false;
    }

    public int TotalViewsOnStack
    {
        get
        {
            // Count of records on the view stack; popups are not counted.
            return _views.Count;
        }
    }

    #region 清除硬引用
    /// <summary>
    /// 当点击回退按钮的时清除
    /// </summary>
    public void ClearGameObject()
    {
        // Works on App.UIMgr's AllSceneViewsOriginPool property: destroys every stored GameObject,
        // calls Resources.UnloadUnusedAssets, then clears the dictionary.
        if ( App.UIMgr.AllSceneViewsOriginPool != null)
        {
            foreach (GameObject go in App.UIMgr.AllSceneViewsOriginPool.Values)
            {
                Destroy(go);
            }
            Resources.UnloadUnusedAssets();
            App.UIMgr.AllSceneViewsOriginPool.Clear();
        }
    }
    #endregion 

    #region Mojing
    public UnityEngine.Object LoadUIBundle(string profabName)
    {
        // Builds a spawn request with an empty entity type, a fresh ID from App.EntityMgr and
        // isSync false. Whatever App.ActorMgr.Spawn returns is passed back.
        GameObjectParam param = new GameObjectParam();
        param.gameObjectName = profabName;
        param.entityType = EntityType.Empty;
        param.ID = App.EntityMgr.CreateID();
        param.isSync = false;

        return App.ActorMgr.Spawn(param);
    }

    public void CreateNewGameObject(System.Action<GameObject> callback)
    {
        // Creates an empty GameObject in the active scene, names it, logs, and hands it to the
        // callback synchronously before returning.
        GameObject g = new GameObject();
        g.name = "hahatest";
        Debug.LogError("haha Test");
        callback(g);
    }

    public void CreateGameObject()
    {
        Debug.LogError("1haha Test");
    }

    #endregion
}
