/*
 * Tests the detail pages, the panorama video player with its settings, and the picture viewer with
 * its tour, each test building only the views it needs. All but the last start the program with
 * Boot and drive it through App.Notifier notifications, then advance it with EngineHost.Run,
 * EngineHost.Step or TestProgram.StepUntil. They then check UI text,
 * PlayerWithoutSurfaceFactory.LastPlayer, files in the download folder or the top view of
 * App.UIMgr's stack. The last test reads a tour XML directly with xmlDeserializeToClass after
 * TestProgram.Prepare.
 */
using System.IO;
using System.Linq;
using Android.Device;
using DorvaRo;
using ICode;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 18 (detail pages), 24 (panorama player and its settings), 25 (picture viewer and tour);
// the scene and the views are built in PanoramaPlayerSettingsDetailsPicturesScene.cs.
public partial class PanoramaPlayerSettingsDetailsPicturesTests
{
    // ---- 18: detail pages ----

    [Fact]
    public void DetailCenterOpensPictureDetailFilledFromTheServer()
    {
        Boot();
        // The children are created before PanoramaPictureDetailView is added, as a prefab would
        // have them; MoveInfoBtn and PlayBtn are kept to check and click.
        GameObject view = View("PanoramaPictureDetailView");
        foreach (string label in new[] { "TitleText", "DetailDescriptionText", "VideoSpecText", "InfoText", "ScoreText" })
            Child<Text>(view, label);
        Child<RawImage>(view, "BigDetailIcon");
        BFButton more = Child<BFButton>(view, "MoveInfoBtn");
        BFButton play = Child<BFButton>(view, "PlayBtn");
        view.AddComponent<PanoramaPictureDetailView>();

        // A type "2" item is expected to open the picture detail page, and its contents path is
        // resolved against the server serving the copied content.
        CommonListItemVO item = new CommonListItemVO { type = "2", url = new CommonNavItemUrlVO { contents = "detail/pic1.json" } };
        App.Notifier.SendNotification("DetailViewCenterProcess", new object[] { item });

        Text title = view.transform.Find("TitleText").GetComponent<Text>();
        // The page arrives asynchronously, so the test steps until the title is filled before
        // reading the other fields.
        Assert.True(TestProgram.StepUntil(() => title.text == "West Lake", 3000));
        Assert.Equal("全景图片 / 3MB / bf", view.transform.Find("InfoText").GetComponent<Text>().text);
        Assert.False(more.gameObject.activeSelf);
        Assert.Equal("PanoramaPictureDetailView", App.UIMgr.GetTopStackView().viewName);

        // play opens the picture viewer, which fetches the picture and keeps it in the download folder
        PicturePlayView picture = PictureView();
        // Play hands the page's picture to the viewer built just above; height 2 marks lake.png on
        // the sphere, and the file must then sit in the folder GetDownloadFolderPath(2) names.
        play.OnClick();
        Assert.True(TestProgram.StepUntil(() => picture.PlayEnvironment != null && Sphere(picture).height == 2, 3000));
        Assert.True(File.Exists(Path.Combine(Services.DownloadService.GetDownloadFolderPath(2), "lake.png")));
    }

    [Fact]
    public void DetailPageWithoutDataStaysBlank()
    {
        Boot();
        GameObject view = View("PanoramaPictureDetailView");
        Text title = Child<Text>(view, "TitleText");
        view.AddComponent<PanoramaPictureDetailView>();
        // gone.json is a page the test expects to yield no data.
        CommonListItemVO item = new CommonListItemVO { type = "2", url = new CommonNavItemUrlVO { contents = "detail/gone.json" } };

        App.Notifier.SendNotification("DetailViewCenterProcess", new object[] { item });
        // There is nothing to wait for here, so the program runs a fixed amount; the view must
        // still be on top with its title untouched.
        EngineHost.Run(60);

        Assert.Equal("PanoramaPictureDetailView", App.UIMgr.GetTopStackView().viewName);
        Assert.True(string.IsNullOrEmpty(title.text));
    }

    // ---- 24: panorama player and its settings ----

    [Fact]
    public void PanoramaPlayerOffersTheDefinitionsWithAUrlAndPlaysThePickedOne()
    {
        Boot();
        PlayPanoramaView player = PanoramaView();

        // MoviePage fetches the page first, and the whole page object is the notification body.
        App.Notifier.SendNotification("OpenPanoramaVideoPlayView", MoviePage("detail/movie1.json"));
        EngineHost.Run(5);

        // The player starts on the 1080 stream, and the playing definition is the one row that is
        // not clickable.
        Assert.EndsWith("/v/reef1080.mp4", PlayerWithoutSurfaceFactory.LastPlayer.VideoPath);
        DefinitionItem[] rows = DefinitionRows(player);
        Assert.Equal(new[] { "1080", "720", "4k" }, rows.Select(r => r.Param));
        Assert.Equal(new[] { false, true, true }, rows.Select(r => r.GetComponent<BFButton>().Clickable));

        // Picking 720 reopens the player on reef720.mp4; the rows are read again, and 720 must be
        // the single unclickable one.
        rows[1].GetComponent<BFButton>().OnClick();

        Assert.EndsWith("/v/reef720.mp4", PlayerWithoutSurfaceFactory.LastPlayer.VideoPath);
        rows = DefinitionRows(player);
        Assert.Equal("720", rows.Single(r => !r.GetComponent<BFButton>().Clickable).Param);
    }

    [Fact]
    public void PatternChoiceRebuildsTheSphereKeepingTheHeading()
    {
        Boot();
        PlayPanoramaView player = PanoramaView();
        App.Notifier.SendNotification("OpenPanoramaVideoPlayView", MoviePage("detail/movie1.json"));
        EngineHost.Run(5);
        OLVideoPlayerManager manager = player.GetComponentInChildren<OLVideoPlayerManager>(true);
        Assert.Equal(330f, manager._leftmesh.transform.localEulerAngles.y, 3);   // heading 30 turns the sphere by -30
        PatternItem[] patterns = player.GetComponentsInChildren<PatternItem>(true);

        patterns[1].GetComponent<BFButton>().OnClick();   // left-right 3D on a half sphere
        Assert.Equal(VideoModelType.Mode_Sphere180, manager.mModelType);
        Assert.Equal(Video3DType.VideoLR3D, manager.Video3dMode);
        // _rightmesh exists once the left-right 3D mode is on.
        Assert.NotNull(manager._rightmesh);

        patterns[0].GetComponent<BFButton>().OnClick();   // back to 2D on the whole sphere
        Assert.Equal(VideoModelType.Mode_Sphere360, manager.mModelType);
        // After the sphere is rebuilt for 2D, the heading of 30 is applied again, giving 330.
        Assert.Equal(330f, manager._leftmesh.transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void DecodeAndBrightnessChoicesReachTheDevice()
    {
        Boot();
        PlayPanoramaView player = PanoramaView();
        App.Notifier.SendNotification("OpenPanoramaVideoPlayView", MoviePage("detail/movie1.json"));
        EngineHost.Run(5);

        // Decode rows follow the order given to Pop, GPU_PLAYER then CPU_PLAYER, so index 1 is the
        // CPU player.
        player.GetComponentsInChildren<DecodeItem>(true)[1].GetComponent<BFButton>().OnClick();
        EngineHost.Run(5);
        Assert.Equal(2, PlayerWithoutSurfaceFactory.LastPlayer.Type);   // the CPU player opens the same stream
        Assert.EndsWith("/v/reef1080.mp4", PlayerWithoutSurfaceFactory.LastPlayer.VideoPath);

        // Single fails if the Light pop-up has no row or several rows with Param 30.
        LightItem dim = player.GetComponentsInChildren<LightItem>(true).Single(l => l.Param == "30");
        dim.GetComponent<BFButton>().OnClick();
        Assert.Equal(76, UnityPublicBusiness.UserBrightness);
        Assert.False(dim.GetComponent<BFButton>().Clickable);
    }

    [Fact]
    public void PanoramaPlayerResumesAnUnfinishedHistoryInItsQualityAndRestartsAFinishedOne()
    {
        Boot();
        PlayPanoramaView player = PanoramaView();
        PanoramaDetailMoviePageVO page = MoviePage("detail/movie1.json");
        page.data.res_id = "7022";   // an id of its own: the device keeps history for the whole run
        // The entry's videoId matches res_id, with 5000 of 60000 played in clarity 720, so the
        // player should reopen reef720.mp4 near position 5000.
        UnityHistoryBusiness.writeToHistory("{\"videoId\":\"7022\",\"videoClarity\":\"720\",\"playDuration\":5000,\"totalDuration\":60000}");

        App.Notifier.SendNotification("OpenPanoramaVideoPlayView", page);

        // No stepping follows the notification, so the player must already be open when
        // SendNotification returns.
        Assert.EndsWith("/v/reef720.mp4", PlayerWithoutSurfaceFactory.LastPlayer.VideoPath);
        Assert.InRange(PlayerWithoutSurfaceFactory.LastPlayer.getCurrentPosition(), 5000, 5999);

        // With playDuration equal to totalDuration the entry counts as finished, so the same page
        // restarts 720 between 0 and 999.
        UnityHistoryBusiness.writeToHistory("{\"videoId\":\"7022\",\"videoClarity\":\"720\",\"playDuration\":60000,\"totalDuration\":60000}");
        App.Notifier.SendNotification("OpenPanoramaVideoPlayView", page);

        Assert.EndsWith("/v/reef720.mp4", PlayerWithoutSurfaceFactory.LastPlayer.VideoPath);
        Assert.InRange(PlayerWithoutSurfaceFactory.LastPlayer.getCurrentPosition(), 0, 999);
    }

    [Fact]
    public void BackFromThePanoramaPlayerQuitsPlaybackAndGivesTheLobbyBack()
    {
        Boot();
        PlayPanoramaView player = PanoramaView();
        App.Notifier.SendNotification("OpenPanoramaVideoPlayView", MoviePage("detail/movie1.json"));
        EngineHost.Run(5);
        // The device is kept so its Prepared flag can still be read after the player closes.
        PlayerWithoutSurface device = PlayerWithoutSurfaceFactory.LastPlayer;
        Assert.False(App.SkinMgr.gameObject.activeSelf);

        ((BFButton)Field(player, "_backButton").GetValue(player)).OnClick();
        // Back is clicked through the _backButton field read by reflection, and a single step must
        // be enough for the close to finish.
        EngineHost.Step();

        Assert.False(device.Prepared);
        Assert.True(App.SkinMgr.gameObject.activeSelf);
        Assert.True(GameObject.Find("SceneObject").transform.Find("ParticleRoot").gameObject.activeSelf);
        // The definition rows are back to the single row the view was built with.
        Assert.Single(DefinitionRows(player));
        Assert.Null(GameObject.Find("MainCanvas").GetComponent<PanoFollow>());
        // ?. lets the check pass when the view stack is empty.
        Assert.NotEqual("PanoramaVideoPlayView", App.UIMgr.GetTopStackView()?.viewName);
    }

    // ---- 25: picture viewer and tour ----

    [Fact]
    public void PictureViewerShowsTheDownloadedFileWithoutFetchingIt()
    {
        Boot();
        PicturePlayView view = PictureView();
        // The picture already sits in the download folder under the name ending download_url, so
        // the viewer can show it as is; the content's lake.png gives sphere height 2.
        File.Copy(Path.Combine(TestProgram.Data("panorama-player-settings-details-pictures"), "pic", "lake.png"),
            Path.Combine(Services.DownloadService.GetDownloadFolderPath(2), "cached.png"));
        // pov_heading is a string; "30" should turn MojingVrHead to yaw 30.
        PanoramaPictureDetailPageData data = new PanoramaPictureDetailPageData { download_url = TestProgram.Server.Url + "pic/cached.png", pov_heading = "30" };

        App.Notifier.SendNotification("PicturePlayView", new object[] { new object[] { "PicturePlayView_Normal", data } });

        // No stepping comes between the notification and the checks, so the cached picture must be
        // on the sphere when SendNotification returns.
        Assert.Equal(2, Sphere(view).height);
        Assert.Equal(30f, GameObject.Find("MojingVrHead").transform.eulerAngles.y, 3);
        Assert.Equal("PicturePlayView", App.UIMgr.GetTopStackView().viewName);
    }

    [Fact]
    public void PictureThatCannotBeFetchedLeavesTheSphereBlackAndNothingCached()
    {
        Boot();
        PicturePlayView view = PictureView();
        PanoramaPictureDetailPageData data = new PanoramaPictureDetailPageData { download_url = TestProgram.Server.Url + "pic/none.png", pov_heading = "0" };

        App.Notifier.SendNotification("PicturePlayView", new object[] { new object[] { "PicturePlayView_Normal", data } });
        // A fixed run gives the failed download time to end before the sphere and folder are
        // checked.
        EngineHost.Run(60);

        // Assert.Same requires the very blackTexture instance, not just any black texture.
        Assert.Same(Texture2D.blackTexture, Sphere(view));
        Assert.False(File.Exists(Path.Combine(Services.DownloadService.GetDownloadFolderPath(2), "none.png")));
    }

    [Fact]
    public void TourShowsItsFirstSceneAndMovesOnAfterTwoSecondsOfGazeOnAHotspot()
    {
        Boot();
        PicturePlayView view = PictureView();

        StartTour();

        // Waits until the first scene's hotspot copy is active, which FindGameObjectWithTag
        // requires.
        Assert.True(TestProgram.StepUntil(() => GameObject.FindGameObjectWithTag("HotSpot") != null));
        Assert.Equal(2, Sphere(view).height);
        Transform eye = GameObject.Find("MainCamera").transform;
        eye.localEulerAngles = new Vector3(0, 180, 0);   // the head turns round to the hotspot
        EngineHost.Run(90);
        eye.localEulerAngles = Vector3.zero;              // a glance away starts the count again
        EngineHost.Step();
        eye.localEulerAngles = new Vector3(0, 180, 0);
        // A run of 90 on its own does not reach the gaze time: the hotspot is still there after
        // this second look, and only further stepping loads scene 2, whose picture has height 6.
        EngineHost.Run(90);
        Assert.NotNull(GameObject.FindGameObjectWithTag("HotSpot"));
        GameObject caption = Object.FindObjectOfType<SetHotSpotShowText>().m_ShowText;   // the gazed hotspot's caption
        Assert.True(caption.activeSelf);
        Assert.Equal("Pier", caption.GetComponent<Text>().text);
        Assert.True(TestProgram.StepUntil(() => Sphere(view).height == 6));
        Assert.Null(GameObject.FindGameObjectWithTag("HotSpot"));
    }

    [Fact]
    public void BackFromTheTourClosesItAndStopsItsStateMachine()
    {
        Boot();
        PicturePlayView view = PictureView();
        StartTour();
        Assert.True(TestProgram.StepUntil(() => GameObject.FindGameObjectWithTag("HotSpot") != null));

        // BackBtn is the button PictureView gave PicturePlayBtn.
        GameObject.Find("BackBtn").GetComponent<BFButton>().OnClick();
        EngineHost.Step();

        Assert.Null(view.PicturePlayView_Roaming.GetComponent<RoamingStart>());
        Assert.Null(view.PicturePlayView_Roaming.GetComponent<ICodeBehaviour>());
        Assert.Null(GameObject.FindGameObjectWithTag("HotSpot"));
        Assert.False(view.PlayEnvironment.activeSelf);
    }

    [Fact]
    public void TourXmlIsReadIntoScenesHotspotsAndIncludes()
    {
        // Prepare is used instead of Boot, since only the XML reader runs here and no server or
        // content copy is needed.
        TestProgram.Prepare();
        // The reader looks up its tour XML under streamingAssetsPath, pointed here at the
        // content's tour folder.
        Application.streamingAssetsPath = Path.Combine(TestProgram.Data("panorama-player-settings-details-pictures"), "tour");
        xmlDeserializeToClass reader = new GameObject("Tour").AddComponent<xmlDeserializeToClass>();
        // One step lets the reader's component load the XML into m_bftour.
        EngineHost.Step();

        xmlc.XMLClass xml = new xmlc.XMLClass();
        Assert.Equal("Lake", reader.m_bftour.title);
        Assert.Equal("panos/one.png", xml.GetSence(reader.m_bftour, "scene_one").image.sphere.url);
        Assert.Equal("loadscene(scene_two)", xml.GetSence(reader.m_bftour, "scene_one").hotspot[0].onclick);
        // A scene without hotspots gives null rather than an empty array, and an unknown scene
        // name gives null.
        Assert.Null(xml.GetSence(reader.m_bftour, "scene_two").hotspot);
        Assert.Null(xml.GetSence(reader.m_bftour, "scene_three"));
        Assert.Equal("plugins", xml.GetSInclude(reader.m_bftour, "plugins").name);
        // xmlFilePath is static, so it stays set to missing.xml for later uses in the run;
        // SerializerBftour lets the FileNotFoundException through.
        xmlc.XMLClass.xmlFilePath = Path.Combine(TestProgram.Work, "missing.xml");
        Assert.Throws<FileNotFoundException>(() => xml.SerializerBftour());
    }
}
