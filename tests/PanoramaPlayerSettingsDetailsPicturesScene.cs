/*
 * Builds, for the tests of this partial class, the scene objects and view hierarchies the program
 * looks up by name, and starts the program on a fresh temporary copy of the test content. Boot
 * comes first: it copies the content, boots TestProgram on the copy and only then rewrites the
 * $SERVER/ placeholder in every JSON page to the server's URL. Head creates the camera, gaze and
 * canvas objects that PictureView and PanoramaView both build on before they add their own views.
 * Child, Button and View make the hierarchy, and Field and Set fill non-public Inspector fields by
 * reflection. MoviePage and StartTour drive the booted program through its proxy and notifier, and
 * StartTour registers the tour asset that TourPrefab builds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DorvaRo;
using Horizon.Resource;
using ICode;
using ICode.Actions;
using ICode.Conditions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The objects the program looks up in its scene and the prefabs of this part's views, built as
// the engine would load them (Inspector fields set by name), and this part's content on the server.
public partial class PanoramaPlayerSettingsDetailsPicturesTests
{
    // the program started on a copy of this part's content, whose pages name the server as $SERVER/
    static void Boot()
    {
        // Each call copies into a new GUID-named folder, so separate Boot calls never share a copy
        // and the checked-in content is never edited.
        string from = TestProgram.Data("panorama-player-settings-details-pictures");
        string to = Path.Combine(Path.GetTempPath(), "panocontent-" + Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            // GetRelativePath keeps the subfolder layout, e.g. from/detail/pic1.json lands at
            // to/detail/pic1.json; CreateDirectory does nothing for folders that already exist.
            string copy = Path.Combine(to, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        // The rewrite runs after TestProgram.Boot and edits the copied pages in place, replacing
        // every $SERVER/ with TestProgram.Server.Url, so a page naming $SERVER/pic/lake.png then
        // points at that server's pic/lake.png.
        TestProgram.Boot(to);
        foreach (string page in Directory.GetFiles(to, "*.json", SearchOption.AllDirectories))
            File.WriteAllText(page, File.ReadAllText(page).Replace("$SERVER/", TestProgram.Server.Url));
    }

    // a child of the given name carrying the component T
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        // A RectTransform is a Transform, so for Child<Transform> or Child<RectTransform>
        // GetComponent returns the existing one instead of adding a second transform.
        GameObject go = new GameObject(name, typeof(RectTransform));
        // worldPositionStays false leaves the local position, rotation and scale at their defaults
        // under the parent.
        go.transform.SetParent(parent.transform, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // a view object under MainCanvas/Root, as its prefab would be
    static GameObject View(string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // MainCanvas/Root must exist in the booted scene; if Find returns null, reading .transform
        // throws NullReferenceException.
        go.transform.SetParent(GameObject.Find("MainCanvas/Root").transform, false);
        return go;
    }


    /// <summary>
    /// Only fields declared on the runtime type or public inherited ones are found, not private
    /// fields of a base class; an unknown name gives null, and Set then throws
    /// NullReferenceException.
    /// </summary>
    static FieldInfo Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
    }

    static void Set(object target, string field, object value)
    {
        Field(target, field).SetValue(target, value);
    }

    static BFButton Button(GameObject parent, string name)
    {
        BFButton button = Child<BFButton>(parent, name);
        button.fillImage = Child<Image>(button.gameObject, "Fill");
        return button;
    }

    // the VR head with its camera, the gaze cursor, the gaze ray and the scene root
    static void Head()
    {
        GameObject vrHead = new GameObject("MojingVrHead");
        GameObject eye = new GameObject("MainCamera", typeof(Camera));
        eye.tag = "MainCamera";
        eye.transform.SetParent(vrHead.transform, false);
        vrHead.AddComponent<MojingVRHead>();
        new GameObject("HeadManager").AddComponent<BFMJVRHeadManager>();
        GameObject cross = new GameObject("CenterCross");
        // HeadCtrl must already exist in the booted scene; it is moved under the new CenterCross
        // with its local transform kept.
        GameObject headCtrl = GameObject.Find("HeadCtrl");
        headCtrl.transform.SetParent(cross.transform, false);
        // Builds HeadCtrl/head/Container, which holds the waitting and click children and the
        // ResetGyro object made below.
        GameObject container = Child<Transform>(Child<Transform>(headCtrl, "head").gameObject, "Container").gameObject;
        Child<Transform>(container, "waitting");
        Child<Transform>(container, "click");
        cross.AddComponent<EventSystem>();
        cross.AddComponent<CenterCross>();
        new GameObject("HeadRaycast").AddComponent<HeadRaycast>();
        GameObject canvas = GameObject.Find("MainCanvas");
        canvas.AddComponent<CurvedUI.CurvedUIRaycaster>();
        GameObject gyro = Child<Transform>(container, "ResetGyro").gameObject;
        // ResetGyro is inactive while ResetFollow is added, and Unity runs Awake and OnEnable only
        // on active objects, so both run after _target and _mainCanvas are set, when the object is
        // activated again.
        gyro.SetActive(false);
        ResetFollow follow = gyro.AddComponent<ResetFollow>();
        Set(follow, "_target", Child<Transform>(canvas, "ResetMenu"));
        Set(follow, "_mainCanvas", canvas);
        gyro.SetActive(true);
        // The back test reads SceneObject/ParticleRoot and expects it active after the panorama
        // player is left.
        Child<Transform>(new GameObject("SceneObject"), "ParticleRoot");
    }

    // the picture viewer as its prefab would be, with its back button, loading ring and hotspot templates
    static PicturePlayView PictureView()
    {
        Head();
        // PicturePlayBtn's _backButton is the BackBtn child of a root object named Back; the tour
        // test clicks it through GameObject.Find("BackBtn").
        Set(new GameObject("PicturePlayBtn").AddComponent<PicturePlayBtn>(), "_backButton", Button(new GameObject("Back"), "BackBtn"));
        GameObject view = View("PicturePlayView");
        GameObject loading = new GameObject("Loading");
        // Loading is made inactive before LoadingProgress is added, so the component's Awake and
        // OnEnable wait until the object is activated, by which time UIRefreshSprite and
        // LoadingRoot are set.
        loading.SetActive(false);
        LoadingProgress ring = loading.AddComponent<LoadingProgress>();
        ring.UIRefreshSprite = Child<Image>(loading, "Ring");
        Set(ring, "LoadingRoot", Child<Transform>(loading, "Root").gameObject);
        GameObject normal = Child<Transform>(view, "Normal").gameObject;
        normal.AddComponent<PictureAssetRegister>().MLoadingProgress = loading;
        // HotSpot is an inactive template tagged HotSpot; FindGameObjectWithTag skips inactive
        // objects, so the tour tests find only active hotspots and never this template.
        GameObject hotSpot = new GameObject("HotSpot");
        hotSpot.SetActive(false);
        hotSpot.tag = "HotSpot";
        hotSpot.AddComponent<MeshRenderer>();
        hotSpot.AddComponent<BoxCollider>();
        hotSpot.AddComponent<HotSpotSetting>();
        GameObject tip = new GameObject("HotSpotShowText");
        tip.SetActive(false);
        tip.AddComponent<SetHotSpotShowText>().m_ShowText = Child<Text>(tip, "Text").gameObject;
        PicturePlayView picture = view.AddComponent<PicturePlayView>();
        picture.PicturePlayView_Normal = normal;
        picture.PicturePlayView_Roaming = Child<Transform>(view, "Roaming").gameObject;
        picture.m_HotSpot = hotSpot;
        picture.HotSpotShowText = tip;
        return picture;
    }

    /// <summary>
    /// Throws if PlayEnvironment is still null, which is why callers check that first; tests tell
    /// pictures apart by texture height, e.g. 2 for the first tour scene and 6 for the second.
    /// </summary>
    static Texture Sphere(PicturePlayView view)
    {
        return view.PlayEnvironment.GetComponent<Renderer>().material.mainTexture;
    }

    static bftourScene Scene(int id, string picture, float view, params bftourSceneHotspot[] spots)
    {
        // Only the sphere image is filled, while mediaUrl and the cube url stay empty; view
        // becomes a yaw, e.g. view 180 gives (0, 180, 0).
        return new bftourScene
        {
            id = id, view = new Vector3(0, view, 0), mediaUrl = string.Empty, hotspot = spots,
            image = new bftourSceneImage { cube = new bftourSceneImageCube { url = string.Empty }, sphere = new bftourSceneImageSphere { url = picture } },
        };
    }

    // the tour's description prefab: scene 1 faces away from its hotspot to scene 2, and the
    // machine jumps through the gazed hotspot once the gaze condition holds
    static GameObject TourPrefab()
    {
        // Watch moves to Jump when RoamLoadSceneConditions holds; Jump runs RoamLoadSceneAction,
        // and its transition back to Watch has no conditions.
        State watch = new State { Name = "Watch" }, jump = new State { Name = "Jump" };
        watch.Transitions.Add(new StateTransition { ToState = jump, Conditions = { new RoamLoadSceneConditions() } });
        jump.Actions.Add(new RoamLoadSceneAction());
        jump.Transitions.Add(new StateTransition { ToState = watch });
        GameObject prefab = new GameObject("lake");
        // The prefab is inactive, so RoamingDB's Awake and Start do not run on the asset itself.
        prefab.SetActive(false);
        RoamingDB db = prefab.AddComponent<RoamingDB>();
        db.m_StateMachine = new StateMachine { States = { watch, jump } };
        db.BFScenes = new bftour
        {
            SceneName = "lake",
            scene = new[]
            {
                Scene(1, "one.png", 180, new bftourSceneHotspot { nextSceneId = 2, position = new Vector3(0, 0, 10), showText = "Pier" }),
                Scene(2, "two.png", 0),
            },
        };
        return prefab;
    }

    // a settings pop-up: its opener with a PopView, the panel and one row per param
    static T Pop<T, I>(GameObject parent, string name, params string[] rows) where T : PopComponent where I : PopItem
    {
        GameObject pop = Button(parent, name).gameObject;
        BFSelectablePanel panel = Child<BFSelectablePanel>(pop, "Panel");
        foreach (string param in rows)
        {
            BFButton row = Button(panel.gameObject, param);
            Child<Text>(row.gameObject, "Label").text = param;
            Child<Transform>(row.gameObject, "LockImage");
            Child<Image>(row.gameObject, "Image");
            row.gameObject.AddComponent<I>().Param = param;
        }
        // PopView and then T are added only after Panel and every row exist, and T is what the
        // caller receives.
        Set(pop.AddComponent<PopView>(), "_popPanel", panel);
        return pop.AddComponent<T>();
    }

    // the panorama player as its prefab would be: control bar, tips, settings pop-ups and its player
    static PlayPanoramaView PanoramaView()
    {
        Head();
        new GameObject("PanoReset");
        GameObject view = View("PanoramaVideoPlayView");
        // The view stays inactive while PlayPanoramaView is added and its fields are filled, so
        // the component's Awake and OnEnable run only once the program activates the view.
        view.SetActive(false);
        PlayPanoramaView player = view.AddComponent<PlayPanoramaView>();
        // Each name is both the button object's name and the field it is stored in, so a
        // misspelled field makes Set throw.
        foreach (string name in new[] { "_closeSettingViewButton", "_refreshButton", "_backButton", "_showButton", "_settingButton" })
        {
            BFButton button = Button(view, name);
            button.gameObject.AddComponent<Image>();
            Child<Transform>(button.gameObject, "ImageHover");
            Set(player, name, button);
        }
        foreach (string name in new[] { "_panoSettingView", "normalObj", "liveObj", "_popTips" })
            Set(player, name, Child<Transform>(view, name).gameObject);
        foreach (string name in new[] { "_onlinePanel", "_localPanel", "_buttonPanel" })
            Set(player, name, Child<RectTransform>(view, name));
        // _allPanel carries a BFSelectablePanel but is stored as its RectTransform.
        Set(player, "_allPanel", Child<BFSelectablePanel>(view, "_allPanel").GetComponent<RectTransform>());
        Set(player, "_timeText", Child<Text>(view, "Time"));
        Set(player, "_totalTimeText", Child<Text>(view, "Total"));
        Set(player, "_progressBar", Child<BFProgressBar>(view, "Progress"));
        BFSwitchButton playPause = Child<BFSwitchButton>(view, "PlayPause");
        // The switch's image list holds the play image first and the pause image second.
        Set(playPause, "_switchImageList", new List<Image> { Child<Image>(playPause.gameObject, "playerbar_play"), Child<Image>(playPause.gameObject, "playerbar_pause") });
        Set(player, "_switchButton", playPause);
        Set(player, "_videoPlayerManager", Child<OLVideoPlayerManager>(view, "Player"));
        // Twelve tips, Tip0 to Tip11; only Tip0 gets text and icon children and only Tip11 gets a
        // replayBtn.
        List<GameObject> tips = Enumerable.Range(0, 12).Select(i => Child<Transform>(view, "Tip" + i).gameObject).ToList();
        Child<Text>(tips[0], "text");
        Child<RectTransform>(tips[0], "icon");
        Button(tips[11], "replayBtn");
        Set(player, "m_Tips", tips);
        // Definition starts with the single row 1080; the back test expects exactly one row again
        // after playback, while a loaded movie offers 1080, 720 and 4k.
        Set(player, "definition", Pop<DefinitionComponent, DefinitionItem>(view, "Definition", "1080").GetComponent<RectTransform>());
        Set(player, "lightComponent", Pop<LightComponent, LightItem>(view, "Light", "100", "60", "30"));
        Set(player, "decodeComponent", Pop<DecodeComponent, DecodeItem>(view, "Decode", "GPU_PLAYER", "CPU_PLAYER"));
        // Each pattern Param joins a 3D type and a model type with a semicolon; the tests expect
        // row 1, VideoLR3D;Mode_Sphere180, to give a left-right half sphere.
        Set(player, "pattrenComponent", Pop<PattrenComponent, PatternItem>(view, "Pattern", "Video2D;Mode_Sphere360", "VideoLR3D;Mode_Sphere180"));
        return player;
    }

    static PanoramaDetailMoviePageVO MoviePage(string page)
    {
        // The callback may run later, so the program is stepped until vo is set; the assert fails
        // if no reply comes in time, and a null reply counts the same.
        PanoramaDetailMoviePageVO vo = null;
        App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetPanoramaDetailMoviePageInfo(page, got => vo = got);
        Assert.True(TestProgram.StepUntil(() => vo != null, 3000));   // a reply may take seconds when the machine is busy
        return vo;
    }

    static DefinitionItem[] DefinitionRows(PlayPanoramaView player)
    {
        // Takes the first DefinitionComponent, inactive ones included, and returns all its rows,
        // including hidden ones.
        return player.GetComponentsInChildren<DefinitionComponent>(true)[0].GetComponentsInChildren<DefinitionItem>(true);
    }

    // the tour of TourPrefab asked for as the roam page does, its panoramas in tests/data
    static void StartTour()
    {
        // Stores the prefab under lake.prefab, replacing any earlier entry, so the tour finds its
        // description asset by that name.
        AssetRef.AssetList["lake.prefab"] = new AssetRef("lake.prefab", TourPrefab());
        PanoramaRoamDetailPageData data = new PanoramaRoamDetailPageData { download_url = TestProgram.Server.Url + "tours/lake.zip" };
        string root = Path.Combine(TestProgram.Data("panorama-player-settings-details-pictures"), "tour");
        // The notification body is an array holding one inner array of the view mode, the page
        // data and the folder holding the tour's panoramas.
        App.Notifier.SendNotification("PicturePlayView", new object[] { new object[] { "PicturePlayView_Roaming", data, root } });
    }
}
