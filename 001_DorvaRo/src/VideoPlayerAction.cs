/*
 * Drives the video player view from notifications. "OpenVideoPlayView" carries an object[]
 * payload: element 0 is the source, and an optional element 1 is a VideoViewparam. The branch is
 * chosen by the source's type: local data, a local video wrapper, an online movie, or an array
 * pairing an online movie with an episode number. Each branch opens "VideoPlayView", initialises
 * the view and starts local or online playback. The view is cached in _view, which the volume,
 * menu and seek input cases use afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Horizon;
using static Services;

/// <summary>
/// video player action.
/// </summary>
public class VideoPlayerAction : BaseViewAction
{
    /// <summary>
    /// Null until a view is opened; the input cases do nothing while it is null or inactive.
    /// </summary>
    private VideoPlayerView _view;

    public override void HandleNotification(NotificationData notification)
    {

        switch (notification.Name)
        {
            case "OpenVideoPlayView":
                VideoViewparam playParam = null;
                _view = (VideoPlayerView)this.ViewComponent;
                // notification.Data must be an object[], or the cast throws. Element 1 is used
                // only when it really is a VideoViewparam.
                if (((object[])notification.Data).Length > 1 && (((object[])notification.Data)[1] is VideoViewparam))
                {
                    playParam = ((object[])notification.Data)[1] as VideoViewparam;
                }
                if (((object[])notification.Data).Length > 0)
                {
                    object data = ((object[])notification.Data)[0];
                    ViewInfo info = null;
                    if (data is DorvaRo.LocalData)
                    {
                        // Both calls open the same view; the last argument is true only while
                        // "PanoramaVideoPlayView" is showing.
                        if (App.UIMgr.IsViewShow("PanoramaVideoPlayView"))
                        {
                            info = App.UIMgr.OpenView("VideoPlayView", null, false, true);
                        }
                        else
                        {
                            info = App.UIMgr.OpenView("VideoPlayView", null, false, false);
                        }

                        // Read again after OpenView so that _view refers to the component as it
                        // stands once the view is open.
                        _view = (VideoPlayerView)this.ViewComponent;
                        if (_view != null)
                        {
                            // Init runs before data and parameters are assigned and before
                            // playback starts.
                            _view.Init(true);
                            _view.m_localData = (DorvaRo.LocalData)((object[])notification.Data)[0];
                            DebugHelper.Log(">local openview" + _view.m_localData.videoPath + " == " + _view.m_localData.name);
                            _view.m_param = playParam;
                            _view.StartPlayLocalVideo();
                        }
                    }
                    else if (data is DorvaRo.LocalVideoVO)
                    {
                        // The wrapper bundles the video data and may carry its own play parameter.
                        DorvaRo.LocalVideoVO localVideo = (DorvaRo.LocalVideoVO)data;
                        if (App.UIMgr.IsViewShow("PanoramaVideoPlayView"))
                        {
                            info = App.UIMgr.OpenView("VideoPlayView", null, false, true);
                        }
                        else
                        {
                            info = App.UIMgr.OpenView("VideoPlayView", null, false, false);
                        }
                        _view = (VideoPlayerView)this.ViewComponent;
                        if (_view != null)
                        {
                            _view.Init(true);
                            _view.m_localData = localVideo.mVideoData;
                            DebugHelper.Log(">local openview" + _view.m_localData.videoPath + " == " + _view.m_localData.name);

                            // The wrapper's own parameter takes precedence over any parameter
                            // passed in element 1.
                            if (localVideo.mPlayParam != null)
                            {
                                playParam = localVideo.mPlayParam;
                            }
                            _view.m_param = playParam;
                            _view.StartPlayLocalVideo();
                        }
                    }
                    else if (data is DetailMoviePageVO)
                    {
                        // Online sources need the network. When it is unreachable, the handler
                        // shows the network error view and returns without opening the player or
                        // setting version data.
                        if (!PublicService.IsNetWorkReachable())
                        {
                            App.Notifier.SendNotification("OpenNetErrorViewAction");
                            return;
                        }
                        DetailMoviePageVO ol = data as DetailMoviePageVO;
                        if (ol != null)
                        {
                            // The movie's dataEx takes precedence over element 1 when it is
                            // present.
                            if (ol.dataEx != null)
                            {
                                playParam = ol.dataEx;
                            }
                            info = App.UIMgr.OpenView("VideoPlayView", null, false, false);

                            _view = (VideoPlayerView)this.ViewComponent;
                            if (_view != null)
                            {
                                _view.Init(true);
                                _view.m_olData = ol;
                                _view.m_param = playParam;
                                _view.StartPlayOLVideo();
                            }
                        }
                    }
                    else if (data is Array)
                    {
                        if (!PublicService.IsNetWorkReachable())
                        {
                            App.Notifier.SendNotification("OpenNetErrorViewAction");
                            return;
                        }
                        // The nested array must be an object[]: element 0 is the movie, and the
                        // optional element 1 is a boxed int episode number.
                        object[] oss = (object[])data;

                        DetailMoviePageVO ol = oss[0] as DetailMoviePageVO;
                        if (ol != null)
                        {
                            info = App.UIMgr.OpenView("VideoPlayView", null, false, false);

                            _view = (VideoPlayerView)this.ViewComponent;
                            if (_view != null)
                            {
                                _view.Init(true);
                                _view.m_olData = ol;
                                if (ol.dataEx != null)
                                {
                                    playParam = ol.dataEx;
                                }
                                int? set = null;
                                if (oss.Length > 1)
                                {
                                    // The episode number is 1-based in the payload and 0-based for
                                    // the view: 3 becomes set 2. Zero or a negative number leaves
                                    // set null. The unboxing cast requires a boxed int.
                                    if ((int)(oss[1]) > 0)
                                    {
                                        set = (int)(oss[1]) - 1;
                                        if (playParam != null)
                                            playParam.mPlaySet = set;
                                        DebugHelper.Log(">openView  select Set: " + set);
                                    }
                                }
                                _view.m_param = playParam;
                                _view.StartPlayOLVideo(set);
                            }
                        }
                    }

                    // info stays null when no branch opened a view, for example for an unknown
                    // payload type or a null movie.
                    if (info != null)
                        info.SetHorizonalVersionData(0, 0, String.Empty, String.Empty, String.Empty);
                }
                break;
            case "InputVolumeUp"://直接加大，打开音量条
            case "InputVolumeDown":
            case "InputUp":
            case "InputDown":
                // Volume and up/down keys only refresh the volume while the player is active in
                // the hierarchy.
                if (_view != null && _view.gameObject.activeInHierarchy)
                {
                    _view.UpdateVolume();
                }
                break;
            case "InputMenuUp"://如果控制条消失，打开控制条
                if (_view != null && _view.gameObject.activeInHierarchy)
                {
                    _view.ShowControlPanel(true);
                }
                break;
            case "InputLeftDown":
            case "InputRightDown":
                // The key's name alone decides the seek direction: right seeks one way, left the
                // other.
                bool isRight = notification.Name.Equals("InputRightDown");
                if (_view != null && _view.gameObject.activeInHierarchy)
                {
                    _view.StartSeek(isRight);
                }
                break;
            case "InputLeftUp":
            case "InputRightUp":
                if (_view != null && _view.gameObject.activeInHierarchy)
                {
                    // Key-up events end the seek begun by the matching key-down.
                    _view.StopSeek();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opens the player and starts online playback for the given movie, with no play parameter or
    /// episode set.
    /// </summary>
    private void OnDetailInfo(DetailMoviePageVO vo)
    {
        ViewInfo info = App.UIMgr.OpenView("VideoPlayView", null, false, false);


        _view = (VideoPlayerView)this.ViewComponent;
        if (_view != null)
        {
            _view.Init(true);
            _view.m_olData = vo;
            _view.StartPlayOLVideo();
        }
    }

    /// <summary>
    /// Returns the ten names that HandleNotification handles, one for each non-default case label.
    /// </summary>
    public override List<string> ListNotificationString()
    {
        return new List<string>()
        {
            "OpenVideoPlayView",
			"InputVolumeUp","InputVolumeDown","InputMenuUp",
			"InputLeftUp","InputLeftDown","InputRightUp",
            "InputRightDown",
			"InputUp","InputDown",
        };
    }
}
