/*
 * These tests build, by hand, the object tree that the play view's scripts look up by name, and
 * open videos by sending "OpenVideoPlayView". They then act as the device side: they take the
 * player that PlayerWithoutSurfaceFactory made last, set its duration and frame size, and invoke
 * its listener with callbacks such as onError and onCompletion. The assertions check both the
 * device player's state and the manager, screen and menus, stepping the engine until each change
 * shows. Every test boots and calls BuildPlayView before opening, and the tests after the first
 * open through OpenLocal.
 */
using System;
using System.IO;
using Android.Device;
using AlvoMex;
using DorvaRo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Job 23: the flat video player, from "OpenVideoPlayView" down to the device player and its screen,
// and the VideoDataUtils decoders.
public class FlatPlayerTests
{
    /// <summary>
    /// Each node gets a RectTransform before it is parented, and SetParent with false keeps its
    /// local layout; the listed components are added after parenting.
    /// </summary>
    static GameObject Node(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent.transform, false);
        foreach (Type component in components)
            go.AddComponent(component);
        return go;
    }

    /// <summary>
    /// The range is inclusive and the names are "node" plus the index, so from 0 to 2 makes node0,
    /// node1 and node2.
    /// </summary>
    static void Nodes(GameObject parent, int from, int to, Type component)
    {
        for (int i = from; i <= to; i++)
            Node(parent, "node" + i, component);
    }

    // menus with a "text" template and a list the player fills
    static void ListMenu(GameObject parent, string name)
    {
        // The Text named "text" under the template is what each filled list row carries; the audio
        // test reads the track names from it.
        GameObject menu = Node(parent, name, typeof(VideoPlayerMenu));
        Node(Node(menu, "nodeTemplate", typeof(MenuSubItem)), "text", typeof(Text));
        Node(menu, "subList");
    }

    // the GameObject the "VideoPlayView" prefab would be, under the canvas root where UIManager looks
    static VideoPlayerView BuildPlayView()
    {
        // the scene's backdrop renderer (serialized in the scene)
        SkinManager skin = GameObject.Find("SkinBackground").GetComponent<SkinManager>();
        // The field is non-public, so reflection fills it with a MeshRenderer added to the
        // backdrop's own object.
        typeof(SkinManager).GetField("meshRenderer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(skin, skin.gameObject.AddComponent<MeshRenderer>());
        // the scene's VR head with its two eyes
        GameObject head = new GameObject("MojingVRHead");
        // The head stays inactive while both eyes and its scripts are added, so its scripts first
        // wake at the SetActive(true) below with the eyes already present.
        head.SetActive(false);
        foreach (Mojing.Eye eye in new[] { Mojing.Eye.Left, Mojing.Eye.Right })
            Node(head, eye.ToString(), typeof(Camera), typeof(MojingEye)).GetComponent<MojingEye>().eye = eye;
        head.AddComponent<MojingVRHead>();
        head.AddComponent<BFMJVRHeadManager>();
        head.SetActive(true);
        // built inactive, as a prefab is whole before its scripts wake
        GameObject root = Node(GameObject.Find("MainCanvas/Root"), "VideoPlayView");
        root.SetActive(false);
        root.AddComponent<BFUIPanel>();
        VideoPlayerView view = root.AddComponent<VideoPlayerView>();

        // The names under the bottom panel are the paths the tests click or read later, such as
        // "SceneBtn/node…", "PlayBtn/pauseIcon" and "progressSlider".
        GameObject bottom = view.m_bottomPanel = Node(root, "bottom");
        Node(bottom, "progressSlider", typeof(BFProgressBar));
        foreach (string text in new[] { "nameText", "timeText", "totalTimeText" })
            Node(bottom, text, typeof(Text));
        Node(bottom, "BackButton", typeof(BFButton));
        Node(bottom, "LockGuide");
        Node(bottom, "livePanel", typeof(BFButton));
        GameObject common = Node(bottom, "commonPanel", typeof(BFButton));
        GameObject play = Node(common, "PlayBtn", typeof(BFButton));
        Node(play, "playIcon");
        Node(play, "pauseIcon");
        Nodes(Node(common, "BrightBtn"), 1, 3, typeof(BFButton));
        GameObject quality = Node(common, "QualityBtn");
        Node(quality, "Title", typeof(Text));
        // Six quality nodes, node1 to node6; the episode test reads all six to see which qualities
        // are offered.
        Nodes(Node(quality, "quality"), 1, 6, typeof(BFButton));
        GameObject scene = Node(common, "SceneBtn", typeof(VideoPlayerMenu));
        Node(scene, "menuText", typeof(Text));
        // Scene items node1 to node4, each with its title Text; tests click "node" +
        // (int)TheaterModeType.LockBlack, so that value must be one of 1 to 4.
        for (int i = 1; i <= 4; i++)
            Node(scene, "node" + i, typeof(MenuSubItem)).GetComponent<MenuSubItem>().m_titleText = Node(scene, "title" + i, typeof(Text)).GetComponent<Text>();

        Node(root, "subTitleText", typeof(Text));
        view.m_replayPanel = Node(root, "replay");
        Node(view.m_replayPanel, "bgBtn", typeof(BFButton));
        view.m_rightList = Node(root, "right");
        Node(view.m_rightList, "TitleText", typeof(Text));
        GroupMenuPanel sets = view.m_setGroup = Node(root, "sets", typeof(GroupMenuPanel)).GetComponent<GroupMenuPanel>();
        sets.m_rowTemplate = Node(root, "rowTemplate", typeof(GroupMenuRow)).GetComponent<GroupMenuRow>();
        sets.m_menuTemplate = Node(root, "menuTemplate", typeof(GroupMenu)).GetComponent<GroupMenu>();
        sets.m_menuTemplate.m_label = Node(sets.m_menuTemplate.gameObject, "label", typeof(Text)).GetComponent<Text>();
        view.m_adMgr = Node(root, "ads", typeof(AdManager)).GetComponent<AdManager>();
        view.m_Tips = new System.Collections.Generic.List<GameObject>();
        // Makes one tip object per VideoTipsType value below Max; only tip 0 and the PlayContinue
        // tip get a Text child.
        for (int i = 0; i < (int)VideoTipsType.Max; i++)
            view.m_Tips.Add(Node(root, "tip" + i));
        Node(view.m_Tips[0], "text", typeof(Text));
        Node(view.m_Tips[(int)VideoTipsType.PlayContinue], "text", typeof(Text));

        GameObject left = view.m_leftMenu = Node(root, "left");
        Node(left, "MenuQuality");
        foreach (string menu in new[] { "MenuSize", "MenuSubtitleSize", "MenuDecode" })
            Nodes(Node(left, menu), 1, 3, typeof(BFButton));
        // Menu3DType nodes start at 0, so node2 is the top-bottom choice the 3D test clicks, while
        // MenuDecode starts at 1 and is clicked by (int)BFPlayerType.
        Nodes(Node(left, "Menu3DType"), 0, 2, typeof(BFButton));
        Nodes(Node(left, "MenuRotate"), 0, 1, typeof(BFButton));
        Nodes(Node(left, "MenuTo360Player"), 0, 1, typeof(BFButton));
        ListMenu(left, "MenuSubtitle");
        ListMenu(left, "MenuAudio");

        // the flat screen: two meshes, one an eye
        OLVideoPlayerManager manager = view.m_videoPlayMgr = Node(root, "player", typeof(OLVideoPlayerManager)).GetComponent<OLVideoPlayerManager>();
        // The manager moves these two meshes to the eye layers in 3D modes and scales and turns
        // them to fit the frame.
        manager._leftmesh = Node(root, "left eye", typeof(MeshFilter), typeof(MeshRenderer));
        manager._rightmesh = Node(root, "right eye", typeof(MeshFilter), typeof(MeshRenderer));
        return view;
    }

    static string LocalVideo(string name)
    {
        string path = Path.Combine(TestProgram.Work, name);
        // The file only has to exist at the path; its 16 zero bytes are never read by any
        // assertion.
        File.WriteAllBytes(path, new byte[16]);
        return path;
    }

    // "OpenVideoPlayView" with a local item, as the local pages send it; the device player it opens
    static PlayerWithoutSurface OpenLocal(string path, VideoViewparam param = null)
    {
        // The previous last player is kept so that the wait below needs a new player with this
        // path; reopening the same path would otherwise match the old player at once.
        PlayerWithoutSurface before = PlayerWithoutSurfaceFactory.LastPlayer;
        App.Notifier.SendNotification("OpenVideoPlayView", new LocalData { name = "movie", videoPath = path }, param);
        Assert.True(TestProgram.StepUntil(() => PlayerWithoutSurfaceFactory.LastPlayer != before && PlayerWithoutSurfaceFactory.LastPlayer.VideoPath == path, 20));
        PlayerWithoutSurface device = PlayerWithoutSurfaceFactory.LastPlayer;
        // Sets 60 s and a 1920x1080 frame; the seek ranges and the screen width asserted later are
        // computed from these values.
        device.Duration = 60000;
        device.VideoWidth = 1920;
        device.VideoHeight = 1080;
        return device;
    }

    static T Child<T>(GameObject root, string path) where T : Component
    {
        return Horizon.Util.GetObjectExactMatch(root, path).GetComponent<T>();
    }

    [Fact]
    public void OpenVideoPlayViewPlaysALocalItemOnTheDevicePlayer()
    {
        TestProgram.Boot();
        VideoPlayerView view = BuildPlayView();
        string path = LocalVideo("movie.mp4");
        LocalData item = new LocalData { name = "movie", videoPath = path };

        // The LR3D parameter must reach the manager as Video3dMode, as checked two lines on.
        App.Notifier.SendNotification("OpenVideoPlayView", item, new VideoViewparam { mVideo3DType = Video3DType.VideoLR3D });
        Assert.True(TestProgram.StepUntil(() => PlayerWithoutSurfaceFactory.LastPlayer != null && PlayerWithoutSurfaceFactory.LastPlayer.VideoPath == path, 20));

        PlayerWithoutSurface device = PlayerWithoutSurfaceFactory.LastPlayer;
        // A local item opened with no saved decoder choice gets the GPU_PLUS player.
        Assert.Equal((int)BFPlayerType.GPU_PLUS_PLAYER, device.Type);
        Assert.Equal(Video3DType.VideoLR3D, view.m_videoPlayMgr.Video3dMode);
        Assert.True(TestProgram.StepUntil(() => device.IsPlaying, 60));
    }

    [Fact]
    public void DevicePlayerStatesDriveThePlayerAndAnErrorOnTheGpuGoesOnWithTheCpu()
    {
        TestProgram.Boot();
        VideoPlayerView view = BuildPlayView();
        OLVideoPlayerManager manager = view.m_videoPlayMgr;
        string path = LocalVideo("movie.mp4");
        PlayerWithoutSurface gpu = OpenLocal(path);

        // ready -> playing: the surface is handed over and the first frame reaches the screen
        Assert.True(TestProgram.StepUntil(() => manager.IsPlaying(), 120));
        Assert.True(gpu.IsPlaying);
        // A non-zero surface shows that the manager handed a surface to the device player once it
        // was ready.
        Assert.NotEqual(IntPtr.Zero, gpu.Surface);
        Assert.Equal(1920, BFScreenManager.CurrentScreen.ScreenWidth);
        Assert.NotNull(BFScreenManager.CurrentScreen.TextureInstance);

        // a decoder error on the GPU player: the CPU player goes on at the same place, same playback id
        gpu.seekTo(20000);
        // Calls the listener as the device would, with error code 1 on the GPU player; the manager
        // releases that player and opens a CPU one.
        gpu.Listener.Invoke("onError", new object[] { gpu, 1 });
        Assert.True(TestProgram.StepUntil(() => PlayerWithoutSurfaceFactory.LastPlayer != gpu, 10));
        PlayerWithoutSurface cpu = PlayerWithoutSurfaceFactory.LastPlayer;
        Assert.True(gpu.Released);
        Assert.Equal((int)BFPlayerType.CPU_PLAYER, cpu.Type);
        Assert.Equal(path, cpu.VideoPath);
        Assert.Equal(gpu.VideoID, cpu.VideoID);
        // The replacement player needs its duration set again before the position check means
        // anything.
        cpu.Duration = 60000;
        Assert.True(TestProgram.StepUntil(() => cpu.IsPlaying, 60));
        Assert.InRange(cpu.getCurrentPosition(), 20000, 25000);
        Assert.Equal(BFPlayerType.CPU_PLAYER, manager.DecodeType);

        // the end: the device player is let go and the replay panel shows
        cpu.Listener.Invoke("onCompletion", new object[] { cpu });
        Assert.True(TestProgram.StepUntil(() => view.m_replayPanel.activeSelf, 10));
        // On completion the device player is released and the manager no longer reports playing.
        Assert.True(cpu.Released);
        Assert.False(manager.IsPlaying());
    }

    [Fact]
    public void AnErrorOnTheCpuPlayerFailsThePlaybackWhileInfoCodesAreIgnored()
    {
        TestProgram.Boot();
        VideoPlayerView view = BuildPlayView();
        OLVideoPlayerManager manager = view.m_videoPlayMgr;
        bool failed = false;
        // The |= keeps the flag true once Failed has been seen, even if other statuses follow.
        manager.ChangeStatusCallback = status => failed |= status == VideoPlayStatus.Failed;
        string path = LocalVideo("remote.mkv");

        // a source of type 1 (a fly-screen device) waits 3 s and always takes the CPU player
        PlayerWithoutSurface before = PlayerWithoutSurfaceFactory.LastPlayer;
        App.Notifier.SendNotification("OpenVideoPlayView", new LocalData { name = "remote", videoPath = path, sourceType = 1 });
        // No new player may appear within these 60 steps, which shows the delay; up to 200 steps
        // are then allowed for the CPU player.
        TestProgram.StepUntil(() => false, 60);
        Assert.Same(before, PlayerWithoutSurfaceFactory.LastPlayer);
        Assert.True(TestProgram.StepUntil(() => PlayerWithoutSurfaceFactory.LastPlayer.VideoPath == path, 200));
        PlayerWithoutSurface cpu = PlayerWithoutSurfaceFactory.LastPlayer;
        Assert.Equal((int)BFPlayerType.CPU_PLAYER, cpu.Type);
        Assert.True(TestProgram.StepUntil(() => manager.IsPlaying(), 120));

        // Codes 0, -38 and 100 must leave playback running after five steps; only 10200 below
        // fails it.
        foreach (int code in new[] { 0, -38, 100 })
            cpu.Listener.Invoke("onError", new object[] { cpu, code });
        TestProgram.StepUntil(() => false, 5);
        Assert.True(manager.IsPlaying());

        cpu.Listener.Invoke("onError", new object[] { cpu, 10200 });
        Assert.True(TestProgram.StepUntil(() => failed, 10));
        Assert.True(cpu.Released);
        // After a CPU error no further player is made; LastPlayer is still the released CPU
        // player.
        Assert.Same(cpu, PlayerWithoutSurfaceFactory.LastPlayer);
    }

    [Fact]
    public void DecoderAnd3DChoicesAreSavedWhenTheAppPausesAndResumedOnTheNextOpen()
    {
        TestProgram.Boot();
        VideoPlayerView view = BuildPlayView();
        OLVideoPlayerManager manager = view.m_videoPlayMgr;
        string path = LocalVideo("movie.mp4");
        PlayerWithoutSurface gpu = OpenLocal(path);
        Assert.True(TestProgram.StepUntil(() => manager.IsPlaying(), 120));
        GameObject left = view.m_leftMenu;

        // the local menu shows once the scene is no longer the big screen, which locks the view
        Assert.False(left.activeSelf);
        Assert.True(TestProgram.StepUntil(() => GALVETIXViewManager.Instance.IsLock, 60));
        Child<MenuSubItem>(view.m_bottomPanel, "SceneBtn/node" + (int)TheaterModeType.LockBlack).OnClick();
        Assert.True(left.activeSelf);
        Assert.True(TestProgram.StepUntil(() => !GALVETIXViewManager.Instance.IsLock, 60));

        // 3D menu: top-bottom splits the texture between the eyes' layers
        Child<BFButton>(left, "Menu3DType/node2").OnClick();
        Assert.Equal(Video3DType.VideoUD3D, manager.Video3dMode);
        // Each eye mesh is moved to its own layer, and the right one's material gets _VBottom 0.5,
        // half the frame's height.
        Assert.Equal(LayerMask.NameToLayer("layer_left"), manager._leftmesh.layer);
        Assert.Equal(LayerMask.NameToLayer("layer_right"), manager._rightmesh.layer);
        Assert.True(manager._rightmesh.activeSelf);
        Assert.Equal(0.5f, manager._rightmesh.GetComponent<MeshRenderer>().material.GetFloat("_VBottom"));

        // decode menu: the CPU player
        Child<BFButton>(left, "MenuDecode/node" + (int)BFPlayerType.CPU_PLAYER).OnClick();
        Assert.True(TestProgram.StepUntil(() => PlayerWithoutSurfaceFactory.LastPlayer != gpu, 10));
        PlayerWithoutSurface cpu = PlayerWithoutSurfaceFactory.LastPlayer;
        cpu.Duration = 60000;
        Assert.True(TestProgram.StepUntil(() => cpu.IsPlaying, 60));
        cpu.seekTo(30000);

        // the app goes to the background: the resume point is written to the device's history
        EngineHost.Pause(true);
        EngineHost.Pause(false);
        Assert.False(cpu.IsPlaying);

        PlayerWithoutSurface next = OpenLocal(path);
        Assert.Equal((int)BFPlayerType.CPU_PLAYER, next.Type);
        Assert.Equal(Video3DType.VideoUD3D, manager.Video3dMode);
        Assert.True(TestProgram.StepUntil(() => next.IsPlaying, 60));
        Assert.InRange(next.getCurrentPosition(), 30000, 32000);
    }

    [Fact]
    public void HeldArrowKeysSeekOnceLetGoAndABarHitOnAPausedVideoPlaysFromThere()
    {
        TestProgram.Boot();
        VideoPlayerView view = BuildPlayView();
        OLVideoPlayerManager manager = view.m_videoPlayMgr;
        PlayerWithoutSurface device = OpenLocal(LocalVideo("movie.mp4"));
        Assert.True(TestProgram.StepUntil(() => manager.IsPlaying(), 120));

        // right arrow held for two repeats of +5 s: the device moves 2 s after the key is let go
        App.Notifier.SendNotification("InputRightDown");
        EngineHost.Run(40);
        App.Notifier.SendNotification("InputRightUp");
        // Sixty frames after the key is let go, the position is still under 4000 ms, so the held
        // repeats have not been applied yet.
        EngineHost.Run(60);
        Assert.InRange(device.getCurrentPosition(), 0, 4000);
        // After 80 more frames the two +5 s repeats have landed, giving 10000 ms plus up to 3000
        // ms of playing.
        EngineHost.Run(80);
        Assert.InRange(device.getCurrentPosition(), 10000, 13000);

        // the play button pauses; a hit at 3/4 of the bar seeks there and playing goes on
        Child<BFButton>(view.m_bottomPanel, "PlayBtn").OnClick();
        Assert.False(device.IsPlaying);
        Assert.True(manager.IsPauseState);
        // 0.75 of the 60000 ms duration is 45000; the range up to 47000 allows for the playback
        // after the seek.
        Child<BFProgressBar>(view.m_bottomPanel, "progressSlider").ChangeProgress(0.75f);
        GameObject pauseIcon = Horizon.Util.GetObjectExactMatch(view.m_bottomPanel, "PlayBtn/pauseIcon");
        // The pause icon, visible while playing, marks that the hit on the bar restarted playback.
        Assert.True(TestProgram.StepUntil(() => pauseIcon.activeSelf, 10));
        Assert.True(device.IsPlaying);
        Assert.InRange(device.getCurrentPosition(), 45000, 47000);
    }

    [Fact]
    public void AnEpisodeOpenedFromAPageIsFetchedDecodedAndPlayedOnlyWhenOnline()
    {
        // Boots with the "flatplayer" data set, which serves "detail/movie42.json" to the detail
        // proxy.
        TestProgram.Boot(TestProgram.Data("flatplayer"));
        VideoPlayerView view = BuildPlayView();
        // The confirmation popup is built inactive under PopRoot, because the network error path
        // shows it.
        GameObject popup = Node(GameObject.Find("MainCanvas/PopRoot"), "ConfirmationView");
        popup.SetActive(false);
        foreach (string button in new[] { "OKBtn", "CancelBtn" })
            Node(popup, button, typeof(BFButton));
        Node(popup, "ContentText", typeof(Text));
        popup.AddComponent<BFUIPanel>();
        popup.AddComponent<ConfirmationUI>();

        // offline: the player answers a detail with the network error popup and does not open
        DetailMoviePageVO vo = null;
        App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailMoviePageInfo("detail/movie42.json", v => vo = v);
        Assert.True(TestProgram.StepUntil(() => vo != null));
        // Network is 0 only for this one send; the finally block restores 4, so the later steps
        // run online.
        UnityPublicBusiness.Network = 0;
        try
        {
            App.Notifier.SendNotification("OpenVideoPlayView", vo);
        }
        finally
        {
            UnityPublicBusiness.Network = 4;
        }
        Assert.Equal("ConfirmationView", App.UIMgr.GetActivePopup().name);
        Assert.False(view.gameObject.activeSelf);

        // a page item that opens episode 3 of the title straight in the flat player
        VerticalVersionData item = new VerticalVersionData { type = "-1", subType = "21", currentVideoIndex = "3", pageType = "",
            landscapeUrlBean = new CommonNavItemUrlVO { contents = "detail/movie42.json" } };
        // subType "21" with currentVideoIndex "3" opens the title's episode 3 directly in the flat
        // player.
        App.Notifier.SendNotification("VerticalRedirectOneMsg", new object[] { item });
        // episode 3 has no link in the default 720 album, so the 480 one stands in
        Assert.True(TestProgram.StepUntil(() => PlayerWithoutSurfaceFactory.LastPlayer != null && PlayerWithoutSurfaceFactory.LastPlayer.VideoPath == "http://cdn.invalid/480-3.mp4"));
        // An episode opened from a page gets the GPU player and LR3D, not the GPU_PLUS player used
        // for local items.
        Assert.Equal((int)BFPlayerType.GPU_PLAYER, PlayerWithoutSurfaceFactory.LastPlayer.Type);
        Assert.Equal(Video3DType.VideoLR3D, view.m_videoPlayMgr.Video3dMode);
        Assert.True(TestProgram.StepUntil(() => view.m_videoPlayMgr.IsPlaying(), 120));

        // the quality menu offers the albums' qualities, 4K first down to 480, with 720 chosen
        GameObject quality = Horizon.Util.GetObjectExactMatch(view.m_bottomPanel, "QualityBtn");
        // Only nodes 2 to 4 show, one for each of the three albums that the detail decodes to, and
        // the title reads "720P".
        bool[] shown = new bool[6];
        for (int i = 0; i < 6; i++)
            shown[i] = Horizon.Util.GetObjectExactMatch(quality, "quality/node" + (i + 1)).activeSelf;
        Assert.Equal(new[] { false, true, true, true, false, false }, shown);
        Assert.Equal("720P", Child<Text>(quality, "Title").text);

        // the decoder: slices before plain links, empty links dropped, a dirty album renumbered
        OLVideoDetail detail = VideoDataUtils.DecodeDetail(view.m_olData);
        Assert.Equal(3, detail.TotalSet);
        Assert.Equal(new[] { "480", "720", "1080" }, detail.Albums.ConvertAll(a => a.HdType));
        Assert.True(detail.Albums[1].VideoDatas[0].IsSlice);
        Assert.Equal("http://cdn.invalid/720-1.m3u8", detail.Albums[1].VideoDatas[0].PlayUrl);
        Assert.False(detail.Albums[1].VideoDatas[1].IsSlice);
        // TotalSet is 3 but the 720 album keeps two entries, because its empty link is dropped.
        Assert.Equal(2, detail.Albums[1].VideoDatas.Count);
        Assert.Equal(2, detail.Albums[2].SetCount);
        // The 1080 album is renumbered, so its two entries get the sequence numbers 1 and 2.
        Assert.Equal(new[] { 1, 2 }, detail.Albums[2].VideoDatas.ConvertAll(v => v.Seq));
    }

    [Fact]
    public void TheAudioMenuListsTheTracksTheDeviceReportsNumberingUnnamedOnes()
    {
        TestProgram.Boot();
        VideoPlayerView view = BuildPlayView();
        PlayerWithoutSurface device = OpenLocal(LocalVideo("movie.mkv"));
        // The first index is a string and the second a number; both are read. The "default"
        // handler name and the missing name both become numbered placeholder names.
        device.AudioInfo = "{\"streams\":[{\"index\":\"3\",\"handler_name\":\"default\"},{\"index\":5,\"handler_name\":\"English\"},{\"index\":6}]}";

        // with no track chosen yet the first one is taken
        Assert.True(TestProgram.StepUntil(() => device.AudioStream == 3, 120));
        Transform list = Horizon.Util.GetObjectExactMatch(view.m_leftMenu, "MenuAudio/subList").transform;
        string[] names = new string[list.childCount];
        for (int i = 0; i < names.Length; i++)
            names[i] = Child<Text>(list.GetChild(i).gameObject, "text").text;
        Assert.Equal(new[] { "「未知音轨1」", "English", "「未知音轨2」" }, names);

        // Clicking the second row sets stream 5 on both the device and the manager.
        list.GetChild(1).GetComponent<MenuSubItem>().OnClick();
        Assert.Equal(5, device.AudioStream);
        Assert.Equal(5, view.m_videoPlayMgr.AudioSteamIndex);
    }

    [Fact]
    public void TheScreenFitsOneEyeOfASideBySideFrameAndTurnsWithTheRotateMenu()
    {
        TestProgram.Boot();
        VideoPlayerView view = BuildPlayView();
        PlayerWithoutSurface device = OpenLocal(LocalVideo("movie.mp4"), new VideoViewparam { mVideo3DType = Video3DType.VideoLR3D });
        // The width is set after opening, so the LR3D frame is 3840x1080 and one eye is 1920x1080.
        device.VideoWidth = 3840;
        Assert.True(TestProgram.StepUntil(() => view.m_videoPlayMgr.IsPlaying(), 120));
        Transform left = view.m_videoPlayMgr._leftmesh.transform;

        // one eye is 1920x1080: bounded by the 780 high area
        Assert.Equal(780f, left.localScale.y, 3);
        Assert.Equal(780f * 1920 / 1080, left.localScale.x, 3);
        Assert.Equal(180f, left.localEulerAngles.z, 3);
        Assert.Equal(left.localScale, view.m_videoPlayMgr._rightmesh.transform.localScale);

        // turned by 90 the picture stands on its side
        Child<MenuSubItem>(view.m_bottomPanel, "SceneBtn/node" + (int)TheaterModeType.LockBlack).OnClick();
        Child<BFButton>(view.m_leftMenu, "MenuRotate/node0").OnClick();
        // The rotation swaps the bound: x = 780, y = 780 × 1080 / 1920 = 438.75, and z becomes 90.
        Assert.Equal(780f, left.localScale.x, 3);
        Assert.Equal(780f * 1080 / 1920, left.localScale.y, 3);
        Assert.Equal(90f, left.localEulerAngles.z, 3);
    }
}
