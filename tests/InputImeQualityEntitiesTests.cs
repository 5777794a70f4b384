/*
 * Drives the program's input handling, light-sensor power saving, pinyin engine, quality presets,
 * entity loaders, ICode networking actions, data models and object pool, and checks the
 * notifications, settings and objects that come out. Most tests call TestProgram.Boot or Prepare
 * first, then advance the engine with Frames or TestProgram.StepUntil so that coroutines and
 * per-frame updates get to run. Heard registers with App.Notifier for the names it is given and
 * records each name it receives, so the tests can count notifications afterwards. Several tests
 * change shared static state such as brightness, device model, memory size or time scale, and put
 * a value back at the end, mostly in finally blocks.
 */
using System.Collections.Generic;
using System.IO;
using Android.Device;
using DorvaRo;
using IBaseEventAction = Horizon.IBaseEventAction;
using NotificationData = Horizon.NotificationData;
using ICode;
using ICode.Actions.UnityNetworking;
using MojingSample.CrossPlatformInput;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

// Jobs 26 and 28-33: input, pinyin engine, quality presets, entity loaders, ICode networking actions,
// data models and utilities, each run through the program's own joining.
public class InputImeQualityEntitiesTests
{
    /// <summary>
    /// Hears only the names passed to its constructor, because it registers for each one with
    /// App.Notifier, and keeps them in the order they arrive.
    /// </summary>
    class Heard : IBaseEventAction
    {
        public List<string> got = new List<string>();
        public void HandleNotification(NotificationData n) { got.Add(n.Name); }
        public List<string> ListNotificationString() { return null; }
        public Heard(params string[] names) { foreach (string n in names) App.Notifier.RegisterObserver(n, this); }
        /// <summary>
        /// Counts exact matches, so zero means that notification never came.
        /// </summary>
        public int Count(string name) { return got.FindAll(n => n == name).Count; }
    }

    /// <summary>
    /// An empty behaviour whose only use is to host coroutines, since StartCoroutine needs a
    /// MonoBehaviour.
    /// </summary>
    class Runner : MonoBehaviour { }

    /// <summary>
    /// Resolves a fixture file in this test group's folder of shared test data.
    /// </summary>
    static string Data(string name) { return TestProgram.Data(Path.Combine("input-ime-tour-quality-entities-icode", name)); }

    /// <summary>
    /// Steps the engine count times by dt each, so at the default of 1/60 s, 60 frames make one
    /// second.
    /// </summary>
    static void Frames(int count, float dt = 1f / 60f) { for (int i = 0; i < count; i++) EngineHost.Step(dt); }

    // the VR head the power-saving pattern blanks: two eye cameras under a MojingVRHead
    static Camera[] Head()
    {
        GameObject head = new GameObject("MojingMain");
        head.AddComponent<MojingVRHead>();
        Camera[] eyes = new Camera[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject eye = new GameObject("Eye" + i);
            eye.transform.SetParent(head.transform);
            eyes[i] = eye.AddComponent<Camera>();
            // A non-zero mask, so the test can see it blanked to 0 and later restored to this same
            // value.
            eyes[i].cullingMask = 0x55;
            eye.AddComponent<MojingEye>().eye = i == 0 ? Mojing.Eye.Left : Mojing.Eye.Right;
        }
        head.AddComponent<BFMJVRHeadManager>();
        return eyes;
    }

    [Fact]
    public void KeysAndControllerButtonsBecomeInputNotifications()
    {
        TestProgram.Boot();
        new GameObject("HomeHead").AddComponent<HorizontalRockController>();
        // Heard is created before any input is given, so none of these notifications can be
        // missed.
        Heard heard = new Heard("InputLeft", "InputLeftDown", "InputLeftUp", "PageViewToLastPage", "InputVolumeUp",
            "UpdateGALVETIXInputVolume", "InputMenuUp", "OnlyHandleInputLeft");
        // A joystick name with reporting switched on makes the input report the controller, and
        // clearing AppEvents first lets the test count that single report.
        UnityFirewareBusiness.JoystickName = "MJ-Pad";
        UnityFirewareBusiness.EnableJoystickReport = true;
        MojingSDK.AppEvents.Clear();

        // a held arrow: one down, the page turn, the move at once and then every second until release
        Input.Press(KeyCode.LeftArrow);
        // 25 frames of 0.1 s hold the key for about 2.5 s: one InputLeft at once and one each at
        // the 1 s and 2 s marks, which gives the three counted below.
        Frames(25, 0.1f);
        Input.Release(KeyCode.LeftArrow);
        // These frames after the release show that no more moves arrive once the key is up.
        Frames(20, 0.1f);
        Assert.Equal(1, heard.Count("InputLeftDown"));
        Assert.Equal(1, heard.Count("PageViewToLastPage"));
        Assert.Equal(3, heard.Count("InputLeft"));
        Assert.Equal(1, heard.Count("InputLeftUp"));
        // the controller's name is reported once
        Assert.Single(MojingSDK.AppEvents);
        Assert.Contains("\"ctrlname\":\"MJ-Pad\"", MojingSDK.AppEvents[0]);
        // Reporting switches itself off after the one report, which is why only a single event is
        // expected.
        Assert.False(UnityFirewareBusiness.EnableJoystickReport);

        // Each button is held for one frame and then released, so each press yields exactly one
        // notification; volume up also raises UpdateGALVETIXInputVolume.
        CrossPlatformInputManager.PressButton("VOLUME_UP");
        Frames(1);
        CrossPlatformInputManager.ReleaseButton("VOLUME_UP");
        CrossPlatformInputManager.PressButton("MENU");
        Frames(1);
        CrossPlatformInputManager.ReleaseButton("MENU");
        Frames(1);
        Assert.Equal(1, heard.Count("InputVolumeUp"));
        Assert.Equal(1, heard.Count("UpdateGALVETIXInputVolume"));
        Assert.Equal(1, heard.Count("InputMenuUp"));

        // in game-handle mode an arrow is one game event and nothing else
        GALVETIXInputManager.Instance.OnlyGameHandle = true;
        Input.Tap(KeyCode.LeftArrow);
        // 30 frames of 0.1 s last longer than the 1 s repeat time, yet InputLeft stays at 3, so
        // this mode sends neither the move nor its repeats.
        Frames(30, 0.1f);
        Assert.Equal(1, heard.Count("OnlyHandleInputLeft"));
        Assert.Equal(3, heard.Count("InputLeft"));
        // The joystick name is static, so it is cleared here because it would outlive this test.
        UnityFirewareBusiness.JoystickName = "";
    }

    [Fact]
    public void CoveredLightSensorSavesPowerAndUncoveredRestores()
    {
        TestProgram.Boot();
        Camera[] eyes = Head();
        GameObject hidden = new GameObject("Skybox");
        // An object in _hideObjects is expected to be hidden while the sensor is covered and shown
        // again afterwards.
        GALVETIXViewManager.Instance._hideObjects.Add(hidden);
        // Starting at 120 lets the test see the brightness drop to 0 and then ramp back to exactly
        // this value.
        UnityPublicBusiness.UserBrightness = 120;
        try
        {
            // an uncovered report with nothing covered before leaves the user's brightness alone
            UnityPublicBusiness.Raise("sendLightSensor", false);
            // 200 frames give any ramp plenty of time, and brightness still reads 120.
            Frames(200);
            Assert.Equal(120, UnityPublicBusiness.UserBrightness);

            // Within two frames, a covered report zeroes brightness, blanks both eye masks, drops
            // the frame rate to 1, pauses time and hides the listed object.
            UnityPublicBusiness.Raise("sendLightSensor", true);
            Frames(2);
            Assert.Equal(0, UnityPublicBusiness.UserBrightness);
            Assert.Equal(0, eyes[0].cullingMask);
            Assert.Equal(0, eyes[1].cullingMask);
            Assert.Equal(1, Application.targetFrameRate);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(hidden.activeSelf);

            // Uncovering restores the time scale, the 60 frame rate, the eye masks and the hidden
            // object at once, while the brightness lags behind.
            UnityPublicBusiness.Raise("sendLightSensor", false);
            Frames(2);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal(0x55, eyes[0].cullingMask);
            Assert.True(hidden.activeSelf);
            // the brightness ramps back up to the user's value in steps
            Assert.InRange(UnityPublicBusiness.UserBrightness, 1, 119);
            // 100 more frames let the stepped ramp finish at 120.
            Frames(100);
            Assert.Equal(120, UnityPublicBusiness.UserBrightness);
        }
        finally
        {
            // The view manager is a shared instance, so the object is removed in finally and later
            // tests never see it.
            GALVETIXViewManager.Instance._hideObjects.Remove(hidden);
            UnityPublicBusiness.UserBrightness = 128;
            Time.timeScale = 1f;
        }
    }

    [Fact]
    public void PinyinInputStartsPagesAndStartsANewCompositionPerQuery()
    {
        TestProgram.Prepare();
        bool ready = false;
        SougouMgr sougou = new SougouMgr();
        // CopyStreamingAssetAndLoad runs as a coroutine on the Runner, and its callback sets
        // ready, which StepUntil waits for.
        new GameObject("ime").AddComponent<Runner>().StartCoroutine(sougou.CopyStreamingAssetAndLoad("Dict", () => ready = true));
        Assert.True(TestProgram.StepUntil(() => ready));
        Assert.True(sougou.IsInit);

        // The words for ni are kept for later, to show that the paging done in between does not
        // change a fresh query.
        List<string> ni = AlveRa.SogouInput.GetWords("ni");
        List<string> first = AlveRa.SogouInput.GetWords("shi");
        // PageDown pages the latest query, shi, and PageUp gives back exactly its first page.
        List<string> next = AlveRa.SogouInput.PageDown();
        Assert.NotEmpty(next);
        Assert.DoesNotContain(first[0], next);
        Assert.Equal(first, AlveRa.SogouInput.PageUp());
        // each query starts a new composition, not one that goes on from the last
        Assert.Equal(ni, AlveRa.SogouInput.GetWords("ni"));
        // Digits give an empty list, not null, since Assert.Empty needs a list.
        Assert.Empty(AlveRa.SogouInput.GetWords("123"));
    }

    [Fact]
    public void DeviceProfileChoosesQualityLevelMsaaLodAndScripts()
    {
        TestProgram.Prepare();
        // the table a previous run kept in the cache
        string table = Path.Combine(Application.persistentDataPath, "cache", "ClientData");
        Directory.CreateDirectory(table);
        // The fixture is stored under QualitySettingDB._tableName, so the table is read from the
        // cache at start.
        File.Copy(Data("DeviceQualitySetting.txt"), Path.Combine(table, QualitySettingDB._tableName));
        // The test expects this model to have its own row in that table, and finally puts the
        // generic model name back.
        SystemInfo.deviceModel = "MJ-Test";
        try
        {
            Program.CreateScene();
            Assert.True(Program.RunStart(3000));
            // Fog is switched on first, so the profile can be seen switching it off.
            RenderSettings.fog = true;
            GameObject effect = new GameObject("Effect");
            // This effect is enabled only from Mid upward, and three frames let the levels apply
            // before the checks.
            effect.AddComponent<RenderQualityLevel>()._EnableStartLevel = PQualityLevel.Mid;
            Frames(3);

            Assert.Equal((int)QualityLevel.Fantastic, QualitySettings.GetQualityLevel());
            Assert.Equal(4, QualitySettings.antiAliasing);     // 8 in the profile, held at 4
            Assert.Equal(600, Shader.globalMaximumLOD);        // 900 in the profile, held at 600
            Assert.False(RenderSettings.fog);
            Assert.False(effect.activeSelf);                   // script level 1 is below Mid
        }
        finally { SystemInfo.deviceModel = "Generic Android Device"; }
    }

    [Fact]
    public void UnlistedDeviceTakesTheLevelsOfItsMemory()
    {
        TestProgram.Boot();
        // 900 MB is under 1 GB, so a device with no row falls back to the memory levels: Fastest
        // quality and antiAliasing 1.
        SystemInfo.systemMemorySize = 900;
        try
        {
            GameObject effect = new GameObject("Effect");
            effect.AddComponent<RenderQualityLevel>()._EnableStartLevel = PQualityLevel.Low_Default;
            Frames(3);
            Assert.Equal((int)QualityLevel.Fastest, QualitySettings.GetQualityLevel());
            Assert.Equal(1, QualitySettings.antiAliasing);
            Assert.False(effect.activeSelf);                   // Slow_Off under 1 GB
        }
        finally { SystemInfo.systemMemorySize = 2048; }
    }

    // a stage root in the resource index, as a merged pack would add it
    static void IndexAsset(string name)
    {
        // Appends a name:bundle line to asset_map.txt and reloads the index, so the name resolves
        // to base1.ab; the leading newline keeps the entry off a last line that has no line break.
        File.AppendAllText(Path.Combine(App.ResMgr.Loader.CacheFolder, "asset_map.txt"), "\n" + name + ":base1.ab\n");
        App.ResMgr.ReloadResIdx();
    }

    [Fact]
    public void StageEntitySpawnsItsRootThroughActorMgrAndPlacesIt()
    {
        TestProgram.Boot();
        IndexAsset("stage_root.prefab");
        StageEntity stage = new GameObject("Stage").AddComponent<StageEntity>();
        // The scale is given as 0 but the root ends at one, so a zero scale is not applied, while
        // the position is applied as the local position.
        stage.OnInit(new StageModel { id = 7, rootName = "stage_root.prefab", scale = 0, position = new Vector3(1, 2, 3) });

        // Allows up to 60 steps for the asynchronous load to finish.
        Assert.True(TestProgram.StepUntil(() => stage.IsLoadFinish, 60));
        Transform root = stage.transform.GetChild(0);
        // The (Clone) suffix shows the root is an instance of the prefab, placed as the stage's
        // first child.
        Assert.Equal("stage_root(Clone)", root.name);
        Assert.Equal(Vector3.one, root.localScale);
        Assert.Equal(new Vector3(1, 2, 3), root.localPosition);
        Assert.True(root.gameObject.activeSelf);
    }

    [Fact]
    public void StageSceneSoundLoadsAsAnAudioClipAndPlays()
    {
        TestProgram.Boot();
        IndexAsset("wind.ogg");
        SceneAudioEntity sound = new GameObject("Stage").AddComponent<SceneAudioEntity>();
        sound.InitAudioData("wind.ogg", 1f, 10f, false, true, true);

        AudioSource source = null;
        // Polls each step until the entity has added an AudioSource, and keeps it for the checks.
        Assert.True(TestProgram.StepUntil(() => (source = sound.GetComponent<AudioSource>()) != null, 60));
        Assert.Equal("wind", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.True(source.loop);
    }

    [Fact]
    public void EmptyEntityLoadsThroughTheGameObjectLoaderAndCallsBackEachTime()
    {
        TestProgram.Boot();
        IndexAsset("plain.prefab");
        List<BaseLoaderCallbackParam> done = new List<BaseLoaderCallbackParam>();
        for (int i = 0; i < 2; i++)   // the second spawn finds the asset already loaded
        {
            // Spawn returns a loader id, and the callback must carry that id and the ID given
            // here, on both the first load and the cached one.
            int id = App.ActorMgr.Spawn(new GameObjectParam { ID = 40 + i, entityType = EntityType.Empty, gameObjectName = "plain.prefab" }, p => done.Add(p));
            // Waiting for a count of i + 1 checks that each spawn calls back exactly once.
            Assert.True(TestProgram.StepUntil(() => done.Count == i + 1, 60));
            Assert.Equal(id, done[i].loaderId);
            Assert.Equal(40 + i, done[i].id);
            Assert.Equal("plain(Clone)", done[i].go.name);
        }
    }

    /// <summary>
    /// Adds the action to the state and returns it typed, so a test can take its store variable in
    /// the same expression.
    /// </summary>
    static T Action<T>(State state, T action) where T : StateAction { state.Actions.Add(action); return action; }

    [Fact]
    public void StartHostActionStartsTheNetworkManager()
    {
        TestProgram.Boot();
        NetworkManager manager = new GameObject("Network").AddComponent<NetworkManager>();
        manager.playerPrefab = new GameObject("Player");
        State start = new State { Name = "Start" }, check = new State { Name = "Check" };
        // A transition with only a target, so Start moves on to Check after its actions run.
        start.Transitions.Add(new StateTransition { ToState = check });
        // The port is set before StartHost in the same state, and the test later reads 7790 back
        // from the manager.
        Action(start, new SetNetworkPort { value = new FsmInt { Value = 7790 } });
        Action(start, new StartHost());
        FsmBool active = Action(check, new IsNetworkActive { store = new FsmBool() }).store;
        FsmInt players = Action(check, new GetNumPlayers { store = new FsmInt() }).store;
        // Check reads activity and the player count before StopHost, so active is true and the
        // host's own player counts 1, while the manager still ends stopped.
        Action(check, new StopHost());
        ICodeBehaviour fsm = FsmUtility.AddBehaviour(new GameObject("Fsm"), new StateMachine { States = { start, check } });

        Assert.True(TestProgram.StepUntil(() => fsm.ActiveState == check, 10));
        Assert.Equal(7790, manager.networkPort);
        Assert.True(active.Value);
        Assert.Equal(1, players.Value);
        Assert.False(manager.isNetworkActive);
        Assert.False(NetworkServer.active);
    }

    [Fact]
    public void SentVariableRunsTheRegisteredHandlerMachine()
    {
        TestProgram.Boot();
        NetworkManager manager = new GameObject("Network").AddComponent<NetworkManager>();
        // The handler machine declares ConnectionId and Info, and the received message fills Info
        // with the sent string.
        StateMachine handler = new StateMachine { States = { new State() }, Variables = { new FsmInt { Name = "ConnectionId" }, new FsmString { Name = "Info" } } };
        State s = new State();
        Action(s, new StartHost());
        // Register and Send use the same message type, 1000, which routes the sent variable to
        // this handler.
        Action(s, new RegisterHandler { msgType = new FsmInt { Value = 1000 }, execute = handler });
        Action(s, new Send { msgType = new FsmInt { Value = 1000 }, variable = new FsmString { Value = "hello" } });
        FsmUtility.AddBehaviour(new GameObject("Fsm"), new StateMachine { States = { s } });
        try
        {
            // The appearance of a GameObject named Handler is taken as the sign that the handler
            // machine ran.
            Assert.True(TestProgram.StepUntil(() => GameObject.Find("Handler") != null, 10));
            Assert.Equal("hello", handler.GetVariable("Info").GetValue());
        }
        finally { manager.StopHost(); }
    }

    [Fact]
    public void BuffGrowthFollowsItsLevelBands()
    {
        EffectVO effect = JsonFx.Json.JsonReader.Deserialize<EffectVO>(
            "{\"value\":[{\"level_min\":1,\"level_max\":5,\"base_value\":2,\"growth_value\":0.5}," +
            "{\"level_min\":6,\"level_max\":10,\"base_value\":10,\"growth_value\":1}]}");
        // Traced: level 5 falls in band 1-5, giving 2 + (5 - 1) × 0.5 = 4; level 6 falls in band
        // 6-10, giving 10 + (6 - 1) × 1 = 15.
        Assert.Equal(2f, effect.Get_value(1));
        Assert.Equal(4f, effect.Get_value(5));
        Assert.Equal(15f, effect.Get_value(6));    // base_value is the level-1 value in every band
        // Level 11 is in no band, and there are no interval bands at all, so both calls give -1.
        Assert.Equal(-1f, effect.Get_value(11));
        Assert.Equal(-1f, effect.Get_interval(1));
    }

    [Fact]
    public void HeroSkillsAndStageMonstersAreListedInOrder()
    {
        // skill2_sn is left unset and drops out of the list; normal_skill is split on dashes, and
        // the empty ends are dropped.
        HeroStaticVO hero = new HeroStaticVO { skill1_sn = 11, skill3_sn = 13, normal_skill = "-101-102-" };
        Assert.Equal(new[] { 11, 13 }, hero.GetHeroSkills());
        Assert.Equal(new[] { 101, 102 }, hero.GetHeroNormalSkills());
        StageInfo stage = JsonFx.Json.JsonReader.Deserialize<StageInfo>(
            "{\"sn\":3,\"scene\":[{\"monster\":[{\"monster_sn\":5},{\"monster_sn\":6}]},{\"monster\":[{\"monster_sn\":5}]}]}");
        // Monsters are collected scene by scene in order, and repeats are kept.
        Assert.Equal(new[] { 5, 6, 5 }, stage.GetMonstorIdList());
    }

    [Fact]
    public void TablesAreKeptInTheCacheAndMergedById()
    {
        TestProgram.Boot();
        new StageDB(new Dictionary<int, StageInfo>()).SaveStageData(new List<StageInfo> { new StageInfo { sn = 1 }, new StageInfo { sn = 2 } });
        Dictionary<int, StageInfo> read = new Dictionary<int, StageInfo> { { 2, new StageInfo { sn = 2, name = "kept" } } };
        // InitData reads the cached file into read, which adds row 1 and leaves the entry already
        // held for 2.
        new StageDB(read).InitData();
        Assert.Equal(2, read.Count);
        Assert.True(read.ContainsKey(1));
        Assert.Equal("kept", read[2].name);   // what is in memory wins over the file

        PersitentBase table = new PersitentBase();
        table.SaveDataUseID("Rows.txt", new List<BaseKeyVO> { new BaseKeyVO { sn = 1 }, new BaseKeyVO { sn = 2 } });
        // The second save merges by sn with the file from the first save, giving 1, 2, 3 in order
        // with each sn once.
        List<BaseKeyVO> merged = table.SaveDataUseID("Rows.txt", new List<BaseKeyVO> { new BaseKeyVO { sn = 2 }, new BaseKeyVO { sn = 3 } });
        Assert.Equal(new[] { 1, 2, 3 }, merged.ConvertAll(r => r.sn));
    }

    [Fact]
    public void PooledObjectsAreHandedOutAndTakenBack()
    {
        TestProgram.Prepare();
        VRStandardAssets.Utils.BFObjectPool pool = new GameObject("Pool").AddComponent<VRStandardAssets.Utils.BFObjectPool>();
        // Two Bullet instances are pooled, so two requests succeed and a third gets null.
        pool.AddToPool(new GameObject("Bullet"), 2);
        GameObject a = pool.GetGameObjectFromPoolByName("Bullet");
        GameObject b = pool.GetGameObjectFromPoolByName("Bullet");
        Assert.True(a.activeSelf && b.activeSelf && a != b);
        Assert.Null(pool.GetGameObjectFromPoolByName("Bullet"));
        // Returning an object deactivates it and makes it the next one handed out.
        pool.ReturnGameObjectToPool(a);
        Assert.False(a.activeSelf);
        Assert.Same(a, pool.GetGameObjectFromPoolByName("Bullet"));
    }
}
