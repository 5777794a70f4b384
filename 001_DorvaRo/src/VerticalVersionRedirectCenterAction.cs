/*
 * Turns redirect messages from the vertical-version side into openings of the app's views. A batch
 * message brings an array of redirect entries, which on Android comes from
 * PublicService.GetHierarchy. Every entry but the last is pushed as a stacked ViewInfo, and the
 * last is sent again as VerticalRedirectOneMsg. That single-entry handler picks a channel, detail,
 * list, client-content or home target from the entry's numeric type; client content goes on to
 * CheckSubtype, which switches on the subtype. Many paths end in CheckAfterOpenView, which runs
 * the joystick, network and firmware-upgrade checks in that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DorvaRo;
using System.Collections;

public class VerticalVersionRedirectCenterAction : BaseViewAction
{
    public List<VerticalVersionData> _dataList = new List<VerticalVersionData>();

    public VerticalVersionRedirectCenterAction() : base()
    {
    }

    #region implement

    /// <summary>
    /// Set in the OpenLocalUnknownVideoDirectly case and read by LocalVideoTypeCallback. The
    /// lambdas queued for the main thread read this field when they run, not when they are queued.
    /// </summary>
    private LocalVideoVO _localData;

    /// <summary>
    /// Handles the two notifications named in ListNotificationString: a batch of redirect entries,
    /// and one entry at a time.
    /// </summary>
    public override void HandleNotification(NotificationData notification)
    { 
        switch (notification.Name)
        {
            case NotificationDef.RecevieVerticalVersionRedirectMsg:
                // 竖直版消息中心
                // （得到数据）
                /*竖屏版头 local播放器下
                 * 问题1：app启动得到有多个消息进来，点击返回键时，界面不一致。 应该显示启动时第一个消息跳转
                 * 问题2：app启动时的导航页面一直显示“暂无数据”
                */
                VerticalVersionData[] cDataArray = null;
                // On Android, the entry array comes from the platform service.
                if (Application.platform == RuntimePlatform.Android)
                {
                    cDataArray = Services.PublicService.GetHierarchy();
                }
                else
                {
                    Stack<VerticalVersionData> vStack = new Stack<VerticalVersionData>();

                    VerticalVersionData cData = new VerticalVersionData();
                    cData = new VerticalVersionData();
                    cData.landscapeUrlBean = new CommonNavItemUrlVO();
                    cData.currentNavId = "2";
                    cData.landscapeUrlBean.contents = "app_home.js";
                    cData.landscapeUrlBean.nav = "nav_channel-app.js";
                    cData.type = "9";
                    cData.headData = new VerticalVersionHeadData();
                    cData.headData.currentNavId = "3";
                    cData.headData.headUrl = "1/nav_index.js";
                    vStack.Push(cData);

                    //子内容
                    string vv = "[{\"currentNavId\":\"443512\",\"headData\":{\"currentNavId\":\"-1\",\"headUrl\":\"1/nav-index.js\"},\"landscapeUrlBean\":{\"contents\":\"1/page_index/443512.js\",\"nav\":\"1/nav_block/443512.js\"},\"local\":{},\"subActivityName\":\"MainActivityGroup\",\"subType\":\"34\",\"type\":\"-1\"},{\"currentVideoIndex\":\"\",\"detailUrl\":\"\",\"landscapeUrlBean\":{\"contents\":\"\",\"nav\":\"\"},\"local\":{\"download_url\":\"\",\"is4k\":\"1\",\"localPath\":\"/storage/emulated/0/mojing/download/video/酒驾到底有多恐怖.mp4\",\"local_resource_from\":\"1\",\"name\":\"酒驾到底有多恐怖\",\"video_type\":\"8\"},\"online_resource_from\":\"\",\"pageType\":\"\",\"subActivityName\":\"GoUnity\",\"subType\":\"25\",\"type\":\"-1\"}]";
                    cDataArray = JsonFx.Json.JsonReader.Deserialize<VerticalVersionData[]>(vv);
                    cDataArray = null;
                }
                
                //无数据，暂时调到首页。
                if (cDataArray == null || cDataArray.Length == 0)
                {
                    App.Notifier.SendNotification(NotificationDef.OpenHomeHeadView, null, (obj) =>
                    {
                        CheckAfterOpenView();
                    });

                }
                else
                {
                    //（检查1，将要存在的消息放到堆中，对应vrresource播放页面中多窗口播放）
                    for (int i = 0; i < cDataArray.Length - 1; i++)
                    {
                        VerticalVersionData cData = cDataArray[i];
                        ViewInfo vi = new ViewInfo();

                        vi.SetBindRequestData(cData, NotificationDef.VerticalRedirectOneMsg);
                        // type must be an integer string; an empty subType becomes the value
                        // 10000.
                        vi.SetHorizonalVersionData(int.Parse(cData.type), string.IsNullOrEmpty(cData.subType) ? 10000 : int.Parse(cData.subType), cData.detailUrl, string.Empty, string.Empty, null);

                        App.UIMgr.AddStackViewInfo(vi);
                    }
                    //（检查2,启动代码中，所有的消息请求，都要在stack为空时发消息，来触发消息处理。参考detailviewcenter，listvierwcenter）
                    int index = cDataArray.Length - 1;
                    // The entry is wrapped in a one-element object array, the shape that the
                    // VerticalRedirectOneMsg case reads back.
                    App.Notifier.SendNotification(NotificationDef.VerticalRedirectOneMsg, new System.Object[1] { cDataArray[index] });
                }

                break;

            case NotificationDef.VerticalRedirectOneMsg:
                
                //null
                if (notification.IsDataNullOrEmpty())
                {
                    Debug.LogError("GlobalUIVariables.VerticalRedirectOneMsg  is null");
                    CheckAfterOpenView();
                    return;
                }

                // Data is expected to be an object array whose first element is a
                // VerticalVersionData.
                VerticalVersionData cData2 = (VerticalVersionData)(((System.Object[])notification.Data)[0]);
                
                //不知道类型
                if (cData2.type == null)
                {
                    Debug.LogError("cData.type cant't be null");
                    ExceptionOpenDefaultView();
                    CheckAfterOpenView();

                    return;
                }

                // From here on, type must parse as an integer, or int.Parse throws.
                int type = int.Parse(cData2.type);

                // 各种导航栏
                if (type == (int)GlobalContentype.Channel) //导航栏
                {
               
                    // nav_id is filled only when headData exists; type, subtype and url are copied
                    // as they are.
                    HeadNavItemData headNavItemData = new HeadNavItemData();
                    if (cData2.headData != null)
                    {
                        headNavItemData.nav_id = cData2.headData.currentNavId;
                    }
                    headNavItemData.type = cData2.type;
                    headNavItemData.subtype = cData2.subType;
                    headNavItemData.url = cData2.landscapeUrlBean;


                    // Uses the same 10000 default as the stacked entries when subType is empty.
                    int subtype = 10000;
                    if (!string.IsNullOrEmpty(headNavItemData.subtype)) {
                        subtype = int.Parse(headNavItemData.subtype);
                    }
                    // Call Server to Enter Channel
                    if (cData2.headData != null)
                    {
                        // The head-nav proxy is started only when headData exists. The arguments
                        // are the default start URL and that head's nav id.
                        App.Notifier.SendNotification(NotificationDef.CallHeadNavProxyStart, new System.Object[]{SysDef.START_DEFAULT_URL, cData2.headData.currentNavId});
                    }
                    // Only the recommend subtype opens the recommend view. Any other subtype,
                    // including the 10000 default, opens the home video view with the entry's
                    // currentNavId.
                    if (type == (int)GlobalContentype.Channel && subtype == (int)GlobalContentSubtype.Remommandtype)
                    {
                        App.Notifier.SendNotification(NotificationDef.OpenRecommandView, headNavItemData);
                        
                    }
                    else
                    {
                        App.Notifier.SendNotification(NotificationDef.OpenHomeVideoView, headNavItemData, cData2.currentNavId);
                    }

                    CheckAfterOpenView();
                }
                //详情页
                else if (type >= (int)GlobalContentype.Movie && type <= (int)GlobalContentype.Topic)//详情页
                {
                    CommonListItemVO cData = new CommonListItemVO();
                    cData.type = cData2.type;
                    cData.url = cData2.landscapeUrlBean;
                    cData.clientCurrentPage = cData2.currentPage;

                    // The item is wrapped in a one-element object array for the detail center.
                    App.Notifier.SendNotification(NotificationDef.DetailViewCenterProcess, new object[] { cData });
                    CheckAfterOpenView();
                }
                //列表页 
                else if (type == (int)GlobalContentype.Category || type == (int)GlobalContentype.CollumnNav || type == (int)GlobalContentype.Bangdan)//列表
                {
                    CommonListItemVO cData = new CommonListItemVO();
                    cData.type = cData2.type;
                    cData.url = cData2.landscapeUrlBean;
                    cData.clientCurrentPage = cData2.currentPage;

                    // The list center gets the item and the entry's currentNavId together in one
                    // object array.
                    App.Notifier.SendNotification(NotificationDef.ListViewCenterProcess, new object[] { cData, cData2.currentNavId });
                    CheckAfterOpenView();


                }
                //客户端 
                else if (type == (int)GlobalContentype.ClientContent)//客户端
                {
                    // CheckSubtype decides on its own whether to run the checks after opening the
                    // view.
                    CheckSubtype(cData2);


                }
                else
                {
                    // Any other type opens the home head view and runs the checks in its callback.
                    App.Notifier.SendNotification(NotificationDef.OpenHomeHeadView, null, (obj) =>
                    {
                        CheckAfterOpenView();
                    });
                }

                break;
        }
    }

    /// <summary>
    /// 打开界面后加载需要的数据
    /// 判断顺序,摇杆->网络->固件更新
    /// </summary>
    private void CheckAfterOpenView(bool isCheckJoystick = true, bool isCheckNetwork = true, bool isCheckFirewareUpgrade = true)
    {
        DebugHelper.Log(string.Format("zl->VerticalVersionRedirectCenterAction.CheckAfterOpenView:{0},{1},{2}", isCheckJoystick, isCheckNetwork, isCheckFirewareUpgrade));
        if (isCheckJoystick)
            CheckJoystick(isCheckNetwork, isCheckFirewareUpgrade);
        else if (isCheckNetwork)
            CheckNetwork(isCheckFirewareUpgrade);
        else if (isCheckFirewareUpgrade)
            CheckFirewareUpgrade();
    }

    /// <summary>
    /// Always goes on to a next stage: the network check when isCheckNetwork is set, otherwise
    /// straight to CheckFirewareUpgrade.
    /// </summary>
    private void CheckJoystick(bool isCheckNetwork = true, bool isCheckFirewareUpgrade = true)
    {
        DebugHelper.Log(string.Format("zl->VerticalVersionRedirectCenterAction.CheckJoystick:{0},{1}", isCheckNetwork, isCheckFirewareUpgrade));
        // The connect notification is sent with true only while a joystick reports as connected.
        if (Services.PublicService.GetJoystickStatus())
        {
            // No action answers this notification's callback, so the next checks follow it here.
            App.Notifier.SendNotification(NotificationDef.InputJoystickConnect, new object[1] { true });
        }
        if (isCheckNetwork)
            CheckNetwork(isCheckFirewareUpgrade);
        else
            CheckFirewareUpgrade();
    }

    /// <summary>
    /// With no network, the error view opens and the chain stops here. The firmware check runs only
    /// when the network is reachable and its flag is set.
    /// </summary>
    private void CheckNetwork(bool isCheckFirewareUpgrade = true)
    {
        DebugHelper.Log(string.Format("zl->VerticalVersionRedirectCenterAction.CheckNetwork:{0}", isCheckFirewareUpgrade));
        if (!Services.PublicService.IsNetWorkReachable())
        {
            //无网络弹出提示
            App.Notifier.SendNotification(NotificationDef.OpenNetErrorViewAction);
        }
        else if (isCheckFirewareUpgrade)
        {
            //有网络继续判断固件升级
            CheckFirewareUpgrade();
        }
    }

    /// <summary>
    /// Checks reachability again itself, because CheckJoystick can call this directly without going
    /// through the network check.
    /// </summary>
    private void CheckFirewareUpgrade()
    {
        DebugHelper.Log(string.Format("zl->VerticalVersionRedirectCenterAction.CheckFirewareUpgrade"));
        //没网就别检查固件升级了
        if (!Services.PublicService.IsNetWorkReachable()) return;
        //等待固件升级
        if (FirewareUpgrade.IsWaitingUpgrade)
        {
            FirewareUpgrade.Instance.WaitFirewareUpgrade();
            return;
        }
        //检查固件升级
        FirewareUpgrade.Instance.CheckUpdate();
    }

    /// <summary>
    /// 打开界面的异常搞这个方法
    /// </summary>
    public void ExceptionOpenDefaultView()
    {
        //处理异常捕获消息
        App.Notifier.SendNotification(NotificationDef.OpenHomeHeadView);
    }

    /// <summary>
    /// subType must be an integer string. A subtype with no matching case does nothing, and does
    /// not run the post-open checks either.
    /// </summary>
    public void CheckSubtype(VerticalVersionData cData)
    {
        int subtype = int.Parse(cData.subType);
        switch ((GlobalContentSubtype)subtype)
        {
            //秒开-视频
            case GlobalContentSubtype.OpenOnline360VideoDirectly:
                // A missing URL bean is replaced with an empty one, so reading contents below does
                // not dereference null.
                if (cData.landscapeUrlBean == null) { cData.landscapeUrlBean = new CommonNavItemUrlVO(); }

                VideoViewparam playParam = new VideoViewparam();
                playParam.SetReportData(cData.landscapeUrlBean.contents, cData.pageType, 1);

                // Both the download lookup and the path lookup below use the first element of
                // video_attrs, so the detail must have at least one entry.
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaDetailMoviePageInfo(cData.landscapeUrlBean.contents,
                    detailVo =>
                {
                    DownloadStateType downloadState1 = Services.DownloadService.GetDownloadState(int.Parse(detailVo.data.type),
                                                                                detailVo.data.res_id,
                                                                                detailVo.data.title,
                                                                                detailVo.data.video_attrs[0].download_url);

                    // The local file is played only when the video is fully downloaded and
                    // online_resource_from is exactly "1". Every other case plays the online
                    // detail.
                    if (downloadState1 == DownloadStateType.Downloaded && cData.online_resource_from == "1")
                    {
                        LocalVideoVO downloadedData = new LocalVideoVO();

                        downloadedData.mVideoData.name = detailVo.data.title;
                        downloadedData.mVideoData.videoPath = Services.DownloadService.GetDownloadedDataURL(int.Parse(detailVo.data.type),
                                                                                                    detailVo.data.res_id,
                                                                                                    detailVo.data.title,
                                                                                                    detailVo.data.video_attrs[0].download_url);
                        // is_panorama and video_dimension arrive as strings and must parse as
                        // integers.
                        downloadedData.mVideoData.is_panorama = int.Parse(detailVo.data.is_panorama);
                        downloadedData.mVideoData.video_dimension = int.Parse(detailVo.data.video_dimension);

                        downloadedData.mPlayParam = playParam;

                        App.Notifier.SendNotification(NotificationDef.OpenPanoramaVideoPlayView, downloadedData, null, 0);
                    }
                    else
                    {
                        App.Notifier.SendNotification(NotificationDef.OpenPanoramaVideoPlayView, detailVo);
                    }
                }, playParam);

                break;
            //秒开-2D视频
            case GlobalContentSubtype.OpenOnline2DVideoDirectly:
                if (cData.landscapeUrlBean == null) { cData.landscapeUrlBean = new CommonNavItemUrlVO(); }
                VideoViewparam vO2d = new VideoViewparam();
                vO2d.SetReportData(cData.landscapeUrlBean.contents, cData.pageType, 1);
                // currentVideoIndex must parse as an integer. It is parsed again inside the
                // callback as the second play argument.
                vO2d.mPlaySet = int.Parse(cData.currentVideoIndex);

                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailMoviePageInfo(cData.landscapeUrlBean.contents, 
                    detailVo =>
                {
                    object playData = new object[2] { detailVo, int.Parse(cData.currentVideoIndex) };
                    App.Notifier.SendNotification(NotificationDef.OpenVideoPlayView, playData);
                }, vO2d);

                break;
            //秒开-图片
            case GlobalContentSubtype.PicOnline360Directly:
                // Picture cases look up by detailUrl, not by the landscape URL bean.
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaPicturePageInfo(cData.detailUrl, 
                    detailVo=>
                {
                    App.Notifier.SendNotification(NotificationDef.PicturePlayView, (object)new object[] { ViewDef.PicturePlayView_Normal, detailVo.data });
                });

                break;
            //秒开-漫游图
            case GlobalContentSubtype.PicOnline360ManyouDirectly:
                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaRoamPageInfo(cData.detailUrl,
                    detailVo =>
                {
                    // The roaming picture view gets the mode, the detail data and a
                    // downloaded-file URL built from that detail.
                    App.Notifier.SendNotification(NotificationDef.PicturePlayView, (object)new object[] { ViewDef.PicturePlayView_Roaming, detailVo.data,
                                                  Services.DownloadService.GetDownloadedDataURL(int.Parse(detailVo.data.type), 
                                                                                                detailVo.data.res_id, 
                                                                                                detailVo.data.title, 
                                                                                                detailVo.data.download_url)});
                });

                break;
            //秒开-本地未知视频
            case GlobalContentSubtype.OpenLocalUnknownVideoDirectly:
                VideoViewparam videoViewparam = new VideoViewparam();

                LocalData localData = new LocalData();

                localData.videoPath = cData.local.localPath;
                localData.name = cData.local.name;
                // -1 leaves the dimension and panorama mode unset for the player.
                localData.video_dimension = -1;
                localData.is_panorama = -1;

                DebugHelper.Log("zl->GlobalContentSubtype.OpenLocalUnknownVideoDirectly0:" + localData.videoPath);
                // The test is case-sensitive and looks for that exact text anywhere in the path. A
                // match marks the source as type 1 and runs a socket check on the path.
                if (localData.videoPath.Contains("http://"))
                {//播放网络设备中的视频
                    DebugHelper.Log("zl->GlobalContentSubtype.OpenLocalUnknownVideoDirectly1:" + localData.videoPath);
                    localData.sourceType = 1;
                    Services.LocalService.CheckSokect(cData.local.localPath);
                }

                //播放本地视频,本地未知视频     
                if (cData.local.local_resource_from.Equals("1"))
                {
                    DebugHelper.Log("cData.local.video_type=" + cData.local.video_type);

                    videoViewparam.SetReportData(string.Empty, cData.pageType, 1);  
                    // The same video_type value sets both the 3D type and the video model.
                    videoViewparam.Set3DType(int.Parse(cData.local.video_type));                    //3D类型
                    videoViewparam.SetVideoModelType(int.Parse(cData.local.video_type));            //视频模式

                    _localData = new LocalVideoVO(localData, videoViewparam);

                    // is4k equal to "1" clears the 4K lock on the shared play controller before
                    // playback opens.
                    if (!string.IsNullOrEmpty(cData.local.is4k) && cData.local.is4k.Equals("1")) Singleton<PlayViewDataController>.Instance.IsLock4K = false;

                    // The notification is queued to run on Unity's main thread, and _localData is
                    // read when it runs.
                    Loom.QueueOnMainThread(() =>
                    {
                        App.Notifier.SendNotification(NotificationDef.OpenPanoramaVideoPlayView, _localData, videoViewparam, 0);
                    });
                }
                //播放下载，LIVE视频
                else if (cData.local.local_resource_from.Equals("2") || cData.local.local_resource_from.Equals("3"))
                {
                    videoViewparam.SetReportData(string.Empty, cData.pageType, 1);
                    videoViewparam.Set3DType(int.Parse(cData.local.video_type));
                    videoViewparam.SetVideoModelType(int.Parse(cData.local.video_type));

                    _localData = new LocalVideoVO(localData, videoViewparam);

                    // For example, video_type "8" or higher opens the panorama player, and "3"
                    // opens the ordinary video player.
                    if (int.Parse(cData.local.video_type) >= 8)
                    {
                        Loom.QueueOnMainThread(() =>
                        {
                            App.Notifier.SendNotification(NotificationDef.OpenPanoramaVideoPlayView, _localData, videoViewparam);
                        });
                    }
                    else
                    {
                        Loom.QueueOnMainThread(() =>
                        {
                            App.Notifier.SendNotification(NotificationDef.OpenVideoPlayView, _localData, videoViewparam);
                        });
                    }
                }                
                else
                {
                    App.Notifier.SendNotification(NotificationDef.OpenHomeHeadView);
                }
                break;
            //飞屏导航
            case GlobalContentSubtype.ComputerFeiping:
                // The flat nav item is built from the entry's own nav id, type, subtype and URL
                // bean, and opened at the entry's currentPage.
                HeadNavItemData headNavItemData = new HeadNavItemData();
                headNavItemData.nav_id = cData.currentNavId;
                headNavItemData.type = cData.type;
                headNavItemData.subtype = cData.subType;
                headNavItemData.url = cData.landscapeUrlBean;
                App.Notifier.SendNotification(NotificationDef.OpenHomeLocalView, headNavItemData, cData.currentPage);

                // 当前进入普通本地导航，非客户端发起
                BFLocalDetail._forwarding = true;

                // Same head-nav rule as the two local-entry cases below. Unlike them, this case
                // does not run the post-open checks.
                if (cData.headData != null)
                {
                    if (Services.PublicService.IsNetWorkReachable())
                    {
                        // Nav id "0" is rewritten to "100001" on the entry itself before the proxy
                        // starts. Offline, "100001" is selected directly with no proxy call.
                        if (cData.headData.currentNavId == "0") cData.headData.currentNavId = "100001";
                        App.Notifier.SendNotification(NotificationDef.CallHeadNavProxyStart, new System.Object[2] { SysDef.START_DEFAULT_URL, cData.headData.currentNavId });
                    }
                    else
                    {
                        App.Notifier.SendNotification(NotificationDef.SetHeadNavSelectNavID, new object[1] { "100001" });
                    }
                    
                }

                break;
            //秒开-漫游图
            case GlobalContentSubtype.OpenLocal360ManyouDirectly:
                // A roam page is built with only download_url set, and the local path goes to the
                // picture view as its third argument.
                PanoramaRoamDetailPageVO data = new PanoramaRoamDetailPageVO();
                data.data = new PanoramaRoamDetailPageData();
                data.data.download_url = cData.local.download_url;
                App.Notifier.SendNotification(NotificationDef.PicturePlayView, (object)new object[] 
                {ViewDef.PicturePlayView_Roaming, data.data, cData.local.localPath});
                break;
            //本地总入口
            case GlobalContentSubtype.UserOwnLocal:
                HeadNavItemData headNavItemData2 = new HeadNavItemData();
                headNavItemData2.nav_id = cData.currentNavId;
                headNavItemData2.type = cData.type;
                headNavItemData2.subtype = cData.subType;
                headNavItemData2.url = cData.landscapeUrlBean;
                // Opens the local view with the same fields as the flat-nav case, but does not set
                // the forwarding flag.
                App.Notifier.SendNotification(NotificationDef.OpenHomeLocalView, headNavItemData2, cData.currentPage);

                if (cData.headData != null)
                {
                    if (Services.PublicService.IsNetWorkReachable())
                    {
                        if (cData.headData.currentNavId == "0") cData.headData.currentNavId = "100001";
                        App.Notifier.SendNotification(NotificationDef.CallHeadNavProxyStart, new System.Object[2] { SysDef.START_DEFAULT_URL, cData.headData.currentNavId });
                    }
                    else
                    {
                        App.Notifier.SendNotification(NotificationDef.SetHeadNavSelectNavID, new object[1] { "100001" });
                    }
                    
                }

                CheckAfterOpenView();

                break;
            //历史
            case GlobalContentSubtype.History:
                // UserInformationViewAction handles this notification and opens the
                // user-information view.
                App.Notifier.SendNotification(NotificationDef.OpenUserInformationView);
                CheckAfterOpenView();
                break;
            //本地总入口-下载
            case GlobalContentSubtype.UserOwnLocal_Download:
                HeadNavItemData headNavItemData3 = new HeadNavItemData();
                headNavItemData3.nav_id = cData.currentNavId;
                headNavItemData3.type = cData.type;
                headNavItemData3.subtype = cData.subType;
                headNavItemData3.url = cData.landscapeUrlBean;
                // Same as the local entry above. Only the subtype copied into the nav item
                // differs.
                App.Notifier.SendNotification(NotificationDef.OpenHomeLocalView, headNavItemData3, cData.currentPage);

                if (cData.headData != null)
                {
                    if (Services.PublicService.IsNetWorkReachable())
                    {
                        if (cData.headData.currentNavId == "0") cData.headData.currentNavId = "100001";
                        App.Notifier.SendNotification(NotificationDef.CallHeadNavProxyStart, new System.Object[2] { SysDef.START_DEFAULT_URL, cData.headData.currentNavId });
                    }
                    else
                    {
                        App.Notifier.SendNotification(NotificationDef.SetHeadNavSelectNavID, new object[1] { "100001" });
                    }
                }

                CheckAfterOpenView();

                break;
            //列表
            case GlobalContentSubtype.ListMore:
                CommonListItemVO cDataList = new CommonListItemVO();
                cDataList.type = cData.type;
                cDataList.subtype = cData.subType;
                cDataList.url = cData.landscapeUrlBean;
                cDataList.clientCurrentPage = cData.currentPage;
                // The item and nav id are passed as separate arguments here, not wrapped in one
                // object array as in the type-level list branch.
                App.Notifier.SendNotification(NotificationDef.ListViewCenterProcess, cDataList, cData.currentNavId);
                CheckAfterOpenView();
                break;
            //线上直播
            case GlobalContentSubtype.LiveDirectly:
                // Without a contents URL, this case sends nothing.
                if (cData.landscapeUrlBean != null && !string.IsNullOrEmpty(cData.landscapeUrlBean.contents))
                {
                    string detailUrl = cData.landscapeUrlBean.contents;
                    VideoViewparam param = new VideoViewparam();
                    param.SetReportData(detailUrl, cData.pageType, 1);

                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailLivePageInfo(detailUrl,
                        detailVo =>
                    {
                        // live_end_time must parse as a long in the same milliseconds as
                        // getMillTime. For example, an end of 1000 with a current time of 1500
                        // leads to the replay path. After the end, the replay plays only when
                        // review_url is present; before the end, the live detail URL is sent with
                        // its parameters.
                        if (UtilsTools.getMillTime() > long.Parse(detailVo.data.live_end_time))    //本地时间是否大于回放结束时间
                        {
                            if (!string.IsNullOrEmpty(detailVo.data.review_url))
                            {
                                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaDetailMoviePageInfo(detailVo.data.review_url,
                                    vo =>
                                {
                                    App.Notifier.SendNotification(NotificationDef.OpenPanoramaVideoPlayView, vo);
                                }, param);
                            }
                        }
                        else
                        {
                            App.Notifier.SendNotification(NotificationDef.OpenPanoramaVideoPlayView, detailUrl, param);
                        }
                    });
                }
                break;
        }
    }

    /// <summary>
    /// A type value of 8 or above opens the panorama player with the stored _localData; lower
    /// values send nothing. In both cases the handler then removes itself from the event.
    /// </summary>
    private void LocalVideoTypeCallback(LocalVideoType localVideoType)
    {
        VideoViewparam videoViewparam = new VideoViewparam();

        videoViewparam.Set3DType((int)localVideoType);
        videoViewparam.SetVideoModelType((int)localVideoType);

        if ((int)localVideoType >= 8)
        {
            App.Notifier.SendNotification(NotificationDef.OpenPanoramaVideoPlayView, _localData, videoViewparam);
        }

        AndroidCallback.Instance.LocalVideoTypeCallback -= LocalVideoTypeCallback;
    }

    /// <summary>
    /// These two names match the cases in HandleNotification's switch.
    /// </summary>
    public override List<string> ListNotificationString()
    {
        List<string> list = new List<string>();
        // 竖直版处理消息//====竖直版需处理消息==
        list.Add(NotificationDef.RecevieVerticalVersionRedirectMsg);
        list.Add(NotificationDef.VerticalRedirectOneMsg);

        return list;
    }
    #endregion
}
