/// <summary>
/// These are the notification names shared by the UI. Listeners match on the string value, not on
/// the constant's name, so editing a value cuts off every sender or listener still using the old
/// text. Being const, the values are copied into callers at compile time, so a changed value only
/// reaches code that is rebuilt. Some values differ from their names: LocalThumbnailCallback is
/// "ThumbnailCallback", and PicturePlayViewNormal and PicturePlayViewRoaming carry an underscore.
/// PanoramaVideoPlayPause and PanoramaVideoPlayContinue reuse the strings of VideoPlayPause and
/// VideoPlayContinue, so a handler for either name of a pair also receives sends under the other.
/// </summary>
public class GlobalUIVariables
{
	public const string emptyMessage = "emptyMessage";

	#region LobbyView
    /// <summary>
	/// 打开主界面的右上角视图
	/// </summary>
	public const string OpenHomeHeadView = "OpenHomeHeadView";
	/// <summary>
	/// 转出首页大分类按钮
	/// </summary>
	public const string CallHeadNavProxyStart = "CallHeadNavProxyStart";
	/// <summary>
	/// 点击首页大分类按钮的返回按钮时的调用
	/// </summary>
	public const string CallHeadNavProxyBack = "CallHeadNavProxyBack";
	/// <summary>
	/// These nav and bottom-view names have no summary, and each value equals its constant name.
	/// </summary>
	public const string SetHeadNavSelectNavID = "SetHeadNavSelectNavID";
	public const string ClickHeadNavByIndex = "ClickHeadNavByIndex";
	public const string OpenWeatherView = "OpenWeatherView";
    public const string OpenBottomView = "OpenBottomView";
    public const string CloseBottomBackBtn = "CloseBottomBackBtn";
    public const string BindBackButtonState = "BindBackButtonState";

	#endregion

    #region 大分类主页
    /// <summary>
    /// 打开大分类
    /// </summary>
    public const string OpenRecommandView = "OpenRecommandView";
    /// <summary>
    /// 设置推荐界面的右边视图
    /// </summary>
    public const string SetRecommandData = "SetRecommandData";
	/// <summary>
	/// 隐藏推荐界面的左视图
	/// </summary>
	public const string HideRecommandLeftView = "HideRecommandLeftView";
	/// <summary>
	/// 当退出下一个级的推荐界面的左视图
	/// </summary>
	public const string CallRecommandLeftProxyBack = "CallRecommandLeftProxyBack";
	/// <summary>
	/// 当退出下一个级的LeftListCategoryView界面
	/// </summary>
	public const string CallLeftListCategoryProxyBack = "CallLeftListCategoryProxyBack";
    /// <summary>
    /// 大分类左边聚焦状态
    /// </summary>
    public const string SetLeftListCategoryDisable = "SetLeftListCategoryDisable";
    /// <summary>
    /// 大分类右边聚焦状态
    /// </summary>
    public const string SetRightListFilterDisable = "SetRightListFilterDisable";
    /// <summary>
    /// 检查需不需要强制指定状态和值
    /// </summary>
    public const string SetRightListFilter = "SetRightListFilter";
    /// <summary>
	/// HACK: 该函数专门解决小分类页面携带子Tag进入二级页面后，Back 转回时 复位 Tag，实际上并不是推荐界面，只是根据父类的层级规则最后的处理逻辑
	/// 当退出下一个级的 ChannelColumnView 时的调用
	/// </summary>
	public const string CallChannelColumnLeftProxyBack = "CallChannelColumnLeftProxyBack";
	/// <summary>
	/// 隐藏推荐界面的右视图
	/// </summary>
	public const string HideRecommandRightView = "HideRecommandRightView";
	/// <summary>
	/// 打开推荐信息页面的左视图
	/// </summary>
	public const string OpenRecommandLeftView = "OpenRecommandLeftView";
	/// <summary>
	/// 打开推荐信息页面的右视图
	/// </summary>
	public const string OpenRecommandRightView = "OpenRecommandRightView";
	#endregion

    #region HomeDetailsView

    /// <summary>
    /// Open and Set names in these sections are separate strings, so a view listening for one does
    /// not receive the other.
    /// </summary>
    public const string OpenHomeDetailsView = "OpenHomeDetailsView";
    #endregion

    #region HomeVideoViewData

    public const string OpenHomeVideoCategoryView = "OpenHomeVideoCategoryView";

    public const string OpenHomeVideoView = "OpenHomeVideoView";
    public const string SetHomeVideoViewData = "SetHomeVideoViewData";
    #endregion

    #region HomeMarketViewData

    public const string OpenHomeMarketView = "OpenHomeMarketView";
    public const string SetHomeMarketViewData = "SetHomeMarketViewData";
    #endregion

    #region HomeLocalViewData

    public const string OpenHomeLocalView = "OpenHomeLocalView";
    /// <summary>
    /// 当系统底部按钮按下时 强制 刷新界面状态
    /// </summary>
    public const string OpenDefaultHomeLocalView = "OpenDefaultHomeLocalView";
	#endregion

	#region ListView

	public const string OpenListView = "OpenListView";
	public const string SetListViewData = "SetListViewData";
	#endregion

	#region LocalView
	/// <summary>
	/// 本地界面终端点击纸张翻页按钮是的回调函数
	/// </summary>
	public const string LocalViewFlipOver = "LocalViewFlipOver";
	/// <summary>
	/// 向本地界面抛出初始化 本地 数据
	/// </summary>
	public const string LocalViewInitLocalData = "LocalViewInitLocalData";
	/// <summary>
	/// 向本地界面抛出初始化 下载 数据
	/// </summary>
	public const string LocalViewInitDownloadData = "LocalViewInitDownloadData";
	/// <summary>
	/// 向本地界面抛出初始化 已下载 数据
	/// </summary>
	public const string LocalViewInitDownloadedData = "LocalViewInitDownloadedData";
	/// <summary>
	/// 向本地界面抛出初始化 飞盘文件 数据
	/// </summary>
	public const string LocalViewInitFlyData = "LocalViewInitFlyData";
	/// <summary>
	/// 向本地界面抛出 类型 选择
	/// </summary>
	public const string LocalViewInitLeftByType = "LocalViewInitLeftByType";
	/// <summary>
	/// 向本地界面抛出 失效
	/// </summary>
	public const string LocalCatogaryDisable = "LocalCatogaryDisable";
	/// <summary>
	/// 向本地界面抛出 激活
	/// </summary>
	public const string LocalCatogaryEnable = "LocalCatogaryEnable";
	/// <summary>
	/// 刷新 本地界面数据
	/// </summary>
	public const string LocalRefresh = "LocalRefresh";
	/// <summary>
	/// 按 时间 排序
	/// </summary>
	public const string LocalSortByTime = "LocalSortByTime";
	/// <summary>
	/// 按 名称 排序
	/// </summary>
	public const string LocalSortByName = "LocalSortByName";
	/// <summary>
	/// 按 大小 排序
	/// </summary>
	public const string LocalSortBySize = "LocalSortBySize";
	/// <summary>
	/// 本地界面取缩略图时调用的回调函数
	/// </summary>
	public const string LocalThumbnailCallback = "ThumbnailCallback";
	#endregion

	#region 反馈和更多使用文字显示说明VC页面
	/// <summary>
	/// 文本显示界面的数据源
	/// </summary>
	public const string InitPageViewInfo = "InitPageViewInfo";
	/// <summary>
	/// 页面视图中心页面的翻页事件
	/// </summary>
	public const string HidePageView = "HidePageView";
	/// <summary>
	/// 点击下一页按钮
	/// </summary>
	public const string PageViewToNextPage = "PageViewToNextPage";
	/// <summary>
	/// 点击末页按钮
	/// </summary>
	public const string PageViewToLastPage = "PageViewToLastPage";
	#endregion

	#region UserInformationView
	/// <summary>
	/// 设置用户信息
	/// </summary>
	public const string OpenUserInformationView = "OpenUserInformationView";
	/// <summary>
	/// 打开用户个人信息每个状态（扫描或者登陆成功或者获取用户信息成功后数据源）
	/// </summary>
	public const string UserPage = "UserPage";
	/// <summary>
	/// 复位页面
	/// </summary>
	public const string ResetPage = "ResetPage";
	#endregion

    #region SettingView

    /// <summary>
    /// 打开设置界面
    /// </summary>
    public const string OpenSettingView = "OpenSettingView";

	#endregion

	#region DetailView
	/// <summary>
	/// 转出详细页面
	/// </summary>
	public const string CallCenterMainDetailsProxyStart = "CallCenterMainDetailsProxyStart";

	/// <summary>
	/// 点击详细页面的返回按钮时的调用
	/// </summary>
	public const string CallCenterMainDetailsProxyBack = "CallCenterMainDetailsProxyBack";

	// 打开某个应用的指令
	public const string StartApp = "StartApp";

	// 检查功能按钮
	public const string CheckButtonFunction = "CheckButtonFunction";
    
    /// <summary>
    /// This one is declared in the DetailView region, beside the app-start and button-check names.
    /// </summary>
    public const string RefreshDownloadBtn = "RefreshDownloadBtn";

	#endregion
	#region ListDetailView
	/// <summary>
	/// 转出详细页面
	/// </summary>
    public const string CallMainListDetailsViewProxyStart = "CallMainListDetailsViewProxyStart";
    /// <summary>
    /// 设置市场数据
    /// </summary>
    public const string SetMainListDetailsViewData = "SetMainListDetailsViewData";
    /// <summary>
    /// 列表应用详细页面左切换事件
    /// </summary>
    public const string ListDetailsFlipOver = "ListDetailsFlipOver";
	/// <summary>
	/// 重置页面状态、清空页面数据
	/// </summary>
	public const string ClearListDetailsView = "ClearListDetailsView";
	/// <summary>
	/// 应用详情列表
	/// </summary>
	public const string SetListDetailPageData = "SetListDetailPageData";
	

    /// <summary>
    /// 市场类 返回按钮操作
    /// </summary>
    public const string CallMarketNavProxyBack = "CallMarketNavProxyBack";
    /// <summary>
    /// 市场类 功能分类按钮
    /// </summary>
    public const string MarketCategorySeries = "MarketCategorySeries";
    /// <summary>
    /// 大分类类 返回按钮操作
    /// </summary>
    public const string CallCategoryNavProxyBack = "CallCategoryNavProxyBack";

    #endregion

	#region Login
	/// <summary>
	/// Login values are lower snake_case and differ from their constant names, so trace a listener
	/// by the value, for example "open_common_connect_view".
	/// </summary>
	public const string OpenConnectingView = "open_common_connect_view";

	public const string CloseConnectingView = "close_common_connect_view";

	/// <summary>
	/// 隐藏当前UI面板方法
	/// </summary>
	public const string AnimHideAllUIPanelView = "anim_hide_all_ui_panel_view";
	
	/// <summary>
	/// 显示当前UI面板方法
	/// </summary>
	public const string AnimShowAllUIPanelView = "anim_show_all_ui_panel_view";

	/// <summary>
	/// 显示登陆方法
	/// </summary>
	public const string OpenLoginActionView = "open_login_view";

	/// <summary>
	/// 隐藏登陆方法
	/// </summary>
	public const string CloseLoginActionView = "close_login_view";

    /// <summary>
    /// 服务已经连上！
    /// </summary>
    public const string Base1PckIsReadyLoginActionView = "base1pckisready";	
    #endregion
    

	#region ChannelColumnCenterView
	/// <summary>
	///	 记录点击当前的专辑Type
	/// </summary>
	public const string OpenChannelColumnCenterViewByType = "OpenChannelColumnCenterViewByType";
	#endregion
	#region DetailView


	#region AppDetailView

	/// <summary>
	/// The value is "OpenGameDetailView", not the constant name, so a listener registered under the
	/// text "OpenAppDetailView" never fires.
	/// </summary>
	public const string OpenAppDetailView = "OpenGameDetailView";
	/// <summary>
	/// Unlike its Open companion, this value keeps the App wording.
	/// </summary>
	public const string SetAppDetailViewData = "SetAppDetailViewData";

	#endregion

	#region LiveDetailView

	public const string OpenLiveDetailView = "OpenLiveDetailView";
	public const string SetLiveDetailViewData = "SetLiveDetailViewData";

	#endregion


	#region TopicDetailView
	/// <summary>
    /// 打开介绍详细页面
    /// </summary>
    public const string OpenTopicDetailView = "OpenTopicDetailView";
    /// <summary>
    /// 设置介绍列表的数据
    /// </summary>
    public const string SetTopicListData = "SetTopicListData";
    /// <summary>
    /// 设置介绍详细页面的数据
    /// </summary>
    public const string SetTopicDetailViewData = "SetTopicDetailViewData";
    /// <summary>
    /// 介绍列表相关的操作
    /// </summary>
    public const string TopicListFlipOver = "TopicListFlipOver";
    /// <summary>
    /// 介绍详细信息页面弹出的层级
    /// </summary>
    public const string TopicPop = "TopicPop";

    #endregion

	#region OnlineDetailView

	public const string OpenOnlineMovieDetailView = "OpenOnlineMovieDetailView";
	public const string SetOnlineMovieDetailData = "SetOnlineMovieDetailData";
	public const string ClickOnlineMovieDetailMoreBtn = "ClickOnlineMovieDetailMoreBtn";
	public const string ClickPlayOnlineMovieDetailBtn = "ClickPlayOnlineMovieDetailBtn";

	/// <summary>
	/// The 360 variants are their own strings, so ordinary movie listeners do not receive them.
	/// </summary>
	public const string OpenOnline360MovieDetailView = "OpenOnline360MovieDetailView";
	public const string SetOnline360MovieDetailViewData = "SetOnline360MovieDetailViewData";
	public const string ClickOnline360MovieDetailMoreBtn = "ClickOnline360MovieDetailMoreBtn";
    public const string ClickPlayOnline360MovieDetailBtn = "ClickPlayOnline360MovieDetailBtn";

    /// <summary>
    /// Picture and roam each pair an Open name with a Set name, and the roam one ends in Data while
    /// the picture one does not.
    /// </summary>
    public const string OpenPanoramaPictureDetailView = "OpenPanoramaPictureDetailView";
    public const string SetPanoramaPictureDetail = "SetPanoramaPictureDetail";
    public const string OpenPanoramaRoamDetailView = "OpenPanoramaRoamDetailView";
    public const string SetPanoramaRoamDetailData = "SetPanoramaRoamDetailData";

    /// <summary>
    /// 全景图播放界面
    /// </summary>
    public const string PicturePlayView = "PicturePlayView";

    /// <summary>
    /// 全景图片播放界面（普通全景图）
    /// </summary>
    public const string PicturePlayViewNormal = "PicturePlayView_Normal";

    /// <summary>
    /// 全景图片播放界面（漫游全景图）
    /// </summary>
    public const string PicturePlayViewRoaming = "PicturePlayView_Roaming";

    
    /// <summary>
    /// Serial and variety have Open and Click names here but no Set name.
    /// </summary>
    public const string OpenOnlineSerialDetailView = "OpenOnlineSerialDetailView";
	public const string ClickOnlineSerialDetailMoreBtn = "ClickOnlineSerialDetailMoreBtn";
	public const string ClickPlayOnlineSerialDetailBtn = "ClickPlayOnlineSerialDetailBtn";

	public const string OpenOnlineVarietyDetailView = "OpenOnlineVarietyDetailView";
	public const string ClickOnlineVarietyDetailMoreBtn = "ClickOnlineVarietyDetailMoreBtn";
	public const string ClickPlayOnlineVarietyDetailBtn = "ClickPlayOnlineVarietyDetailBtn";

	#endregion
	#region OnlineDetailPopView

	public const string OpenOnlineDespDetailPopView = "OpenOnlineDespDetailPopView";


	#endregion
	#endregion

	#region TouchProcessViewCenter

	/// <summary>
	/// 详细页面中详细数据的 部分界面、状态的分发转移
	/// </summary>
	public const string DetailViewCenterProcess = "DetailViewCenterProcess";

	/// <summary>
	/// 列表详细页面中详细数据的 部分界面、状态的分发转移
	/// </summary>
	public const string ListViewCenterProcess = "ListViewCenterProcess";
	/// <summary>
	/// 打开通用键盘
	/// </summary>
	public const string OpenCommonKeypad = "OpenCommonKeypad";
	#endregion

	#region VerticalVersionRedirectOneView

	/// <summary>
	/// 通用接受消息，用于跳转竖版页面内带入的信息处理
	/// </summary>
	public const string RecevieVerticalVersionRedirectMsg = "RecevieVerticalVersionRedirectMsg";

	/// <summary>
	/// 壹体机竖版第一个页面显示提示的文字
	/// </summary>
	public const string VerticalRedirectOneMsg = "VerticalRedirectOneMsg";

	#endregion

	#region CommonHintView

	/// <summary>
	/// 通用提示页面的提示文字设置委托
	/// </summary>
	public const string UpdateTipsText = "UpdateTipsText";
	/// <summary>
	/// 通用提示页面的下载大小提示文字设置委托
	/// </summary>
	public const string UpdateDownloadingSizeLabel = "UpdateDownloadingSizeLabel";
	/// <summary>
	/// 通用提示页面的提示信息显示的委托
	/// </summary>
	public const string SHOW_HINT_MESSAGE_LABEL = "SHOW_HINT_MESSAGE_LABEL";

	#endregion

	#region LoadingActionView
	/// <summary>
	/// 显示加载界面方法
	/// </summary>
	public const string OpenLoadingActionView = "OpenLoadingActionView";
	/// <summary>
	/// 隐藏加载界面方法
	/// </summary>
	public const string CloseLoadingActionView = "CloseLoadingActionView";
    #endregion

	#region Downloading
	/// <summary>
	/// 下载进度通知事件
	/// </summary>
	public const string PostDownloadingProgress = "PostDownloadingProgress";
	/// <summary>
	/// 解压进度通知事件
	/// </summary>
	public const string PostUnZippingProgress = "PostUnZippingProgress";
	#endregion

	#region UIPopupNoteView
    /// <summary>
    /// 打开识读客户端界面
    /// </summary>
    public const string OpenNoteView = "OpenNoteView";
    /// <summary>
    /// 打开弹出界面（网络连接界面）
    /// </summary>
    public const string OpenNetErrorViewAction = "OpenNetErrorViewAction";
    #endregion

    #region UCenterActionView
    /// <summary>
    /// The value "userInfoUpdate" differs from the constant name.
    /// </summary>
    public const string COM_UPDATE_PLAYER_INFO = "userInfoUpdate";
    #endregion

    #region GALVETIXInputView
    /// <summary>
    /// These names are used as they stand, and each value equals its constant name.
    /// </summary>
    public const string OpenGALVETIXInputView = "OpenGALVETIXInputView";
    public const string CloseGALVETIXInputView = "CloseGALVETIXInputView";
    public const string UpdateGALVETIXInputVolume = "UpdateGALVETIXInputVolume";
	#endregion

	#region FirewareUpdateView
	/// <summary>
	/// 打开升级弹窗
	/// </summary>
	public const string OpenPopFirewareUpdateView = "OpenPopFirewareUpdateView";
	/// <summary>
	/// 关闭升级弹窗
	/// </summary>
	public const string ClosePopFirewareUpdateView = "ClosePopFirewareUpdateView";
    /// <summary>
	/// 显示升级进度
	/// </summary>
	public const string OpenFirewareUpdateHintView = "OpenFirewareUpdateHintView";
	/// <summary>
	/// 升级进度改变
	/// </summary>
	public const string PostFirewareUpdateProgress = "PostFirewareUpdateProgress";
    /// <summary>
    /// 升级结果
    /// </summary>
    public const string FirewareUpgradeResultHintView = "FirewareUpgradeResultHintView";
	#endregion

	#region InstallConfirmView
	/// <summary>
	/// 打开安装确认弹窗
	/// </summary>
	public const string OpenInstallConfirmView = "OpenInstallConfirmView";
	#endregion

	#region HandleAlertView
    /// <summary>
	/// 打开手柄顶掉手柄弹窗
	/// </summary>
	public const string OpenDisconnectHandleAlertView = "OpenDisconnectHandleAlertView";
    /// <summary>
	/// 打开无手柄提示弹窗
	/// </summary>
	public const string OpenOnlyJoyStickAlertView = "OpenOnlyJoyStickAlertView";
    #endregion

    #region SystemSettingView
	/// <summary>
	/// 打开亮度
	/// </summary>
	public const string OpenLightDetailView = "OpenLightDetailView";
    /// <summary>
	/// 打开缓存
	/// </summary>
	public const string OpenCacheDetailView = "OpenCacheDetailView";
    /// <summary>
	/// 打开关于
	/// </summary>
	public const string OpenAboutDetailView = "OpenAboutDetailView";

	/// <summary>
	/// 关闭亮度
	/// </summary>
	public const string CloseLightDetailView = "CloseLightDetailView";
    /// <summary>
	/// 关闭缓存
	/// </summary>
	public const string CloseCacheDetailView = "CloseCacheDetailView";
    /// <summary>
	/// 关闭关于
	/// </summary>
	public const string CloseAboutDetailView = "CloseAboutDetailView";
    
    /// <summary>
	/// 关闭关于其他视图
	/// </summary>
	public const string CloseAboutDetailViewOther = "CloseAboutDetailViewOther";

	/// <summary>
	/// 刷新焦点提醒
	/// </summary>
	public const string FreshFocus = "FreshFocus";

	/// <summary>
	/// 清空缓存
	/// </summary>
	public const string ClearCache = "ClearCache";
    #endregion

    #region LightView
    /// <summary>
	/// 刷新亮度
	/// </summary>
	public const string FreshLight = "FreshLight";
	#endregion

	#region SkinPeeler
	/// <summary>
	/// 打开换肤
	/// </summary>
	public const string OpenSkinPeelerView = "OpenSkinPeelerView";
    /// <summary>
	/// 皮肤剥离消息
	/// </summary>
	public const string SkinPeeler = "SkinPeeler";
    /// <summary>
	/// 清空皮肤
	/// </summary>
	public const string SkinPeelerReset = "SkinPeelerReset";
	#endregion

	#region RecommendMainView
	/// <summary>
	/// 打开大分类
	/// </summary>
	public const string TVideo = "TVideo";
	#endregion

	#region VideoplayView
	/// <summary>
	/// 视频播放器
	/// </summary>
	public const string OpenVideoPlayView = "OpenVideoPlayView";
	/// <summary>
	/// 暂停播放
	/// </summary>
	public const string VideoPlayPause = "VideoPlayPause";
    /// <summary>
    /// 暂停后继续播放
    /// </summary>
    public const string VideoPlayContinue = "VideoPlayContinue"; 

	/// <summary>
	/// 视频参数 	--- 播放设置
	/// </summary>
	public const string VideoSetScene = "VideoSetScene";
	/// <summary>
	/// 视频参数	--- 亮度
	/// </summary>
	public const string VideoSetBrightness = "VideoSetBrightness";
	/// <summary>
	/// 视频参数    --- 画质
	/// </summary>
	public const string VideoSetQuality = "VideoSetQuality";
	/// <summary>
	/// 视频参数    --- 屏幕尺寸
	/// </summary>
	public const string VideoSetScreenSize = "VideoSetScreenSize";
	/// <summary>
	/// 视频参数    --- 字幕开关
	/// </summary>
	public const string VideoSetSubtitle = "VideoSetSubtitle";
	/// <summary>
	/// 视频参数    --- 解码开关
	/// </summary>
	public const string VideoSetDecodeType = "VideoSetDecodeType";
    /// <summary>
	/// 视频参数    --- 3D模式开关
	/// </summary>
	public const string VideoSet3DType = "VideoSet3DType";
    #endregion

    #region PanoramaVideoPlayView
	/// <summary>
	/// 全景视频播放器
	/// </summary>
	public const string OpenPanoramaVideoPlayView = "OpenPanoramaVideoPlayView";
	/// <summary>
	/// 准备打开全景视频播放器
	/// </summary>
	public const string ReadyOpenPanoramaVideoPlayView = "ReadyOpenPanoramaVideoPlayView";
	/// <summary>
	/// 结束全景视频播放器
	/// </summary>
	public const string ClosePanoramaVideoPlayView = "ClosePanoramaVideoPlayView";

    /// <summary>
	/// 暂停播放
	/// </summary>
	public const string PanoramaVideoPlayPause = "VideoPlayPause";
    /// <summary>
    /// 暂停后继续播放
    /// </summary>
    public const string PanoramaVideoPlayContinue = "VideoPlayContinue"; 
    /// <summary>
    /// 定位径向偏移
    /// </summary>
    public const string PanoramaVideoPlayRefresh = "PanoramaVideoPlayRefresh"; 
    /// <summary>
    /// 创建球
    /// </summary>
    public const string PanoramaVideoPlayCreateSphere = "PanoramaVideoPlayCreateSphere"; 
    /// <summary>
    /// 创建视频
    /// </summary>
    public const string PanoramaVideoPlayCreate = "PanoramaVideoPlayCreate";
	#endregion

	#region SettingView
	/// <summary>
	/// 关闭设置界面
	/// </summary>
	public const string CloseSettingView = "CloseSettingView";

    /// <summary>
    /// 开机以后重置陀螺仪
    /// </summary>
    public const string ResetGyro = "ResetGyro";

	#endregion

	#region Input

	/// <summary>
	/// Left, LeftUp and LeftDown are three distinct strings, as are the Right, Up and Down ones, so
	/// a listener must register each name it needs.
	/// </summary>
	public const string InputLeft = "InputLeft";

	public const string InputLeftUp = "InputLeftUp";
	
	public const string InputLeftDown = "InputLeftDown";

	public const string InputRight = "InputRight";

	public const string InputRightUp = "InputRightUp";
	
	public const string InputRightDown = "InputRightDown";

	public const string InputUp = "InputUp";

	public const string InputDown = "InputDown";

	public const string InputMenuUp = "InputMenuUp";

	public const string InputVolumeUp = "InputVolumeUp";

	public const string InputVolumeDown = "InputVolumeDown";

	public const string InputCDown = "InputCDown";

    /// <summary>
    /// 连接手柄
    /// </summary>
	public const string InputJoystickConnect = "InputJoystickConnect";

    /// <summary>
    /// 断开手柄
    /// </summary>
	public const string InputJoystickDisconnect = "InputJoystickDisconnect";


    /// <summary>
    /// The OnlyHandle set is separate from the Input set. Names like OnlyHandleInputUpDown are
    /// their own strings, not Up plus Down.
    /// </summary>
    public const string OnlyHandleInputUp = "OnlyHandleInputUp";

    public const string OnlyHandleInputDown = "OnlyHandleInputDown";

    public const string OnlyHandleInputLeft = "OnlyHandleInputLeft";

    public const string OnlyHandleInputRight = "OnlyHandleInputRight";

    public const string OnlyHandleInputUpDown = "OnlyHandleInputUpDown";

    public const string OnlyHandleInputDownDown = "OnlyHandleInputDownDown";

    public const string OnlyHandleInputLeftDown = "OnlyHandleInputLeftDown";

    public const string OnlyHandleInputRightDown = "OnlyHandleInputRightDown";


	#endregion

}
