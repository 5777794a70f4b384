/*
 * These tests build the home and local pages as object trees under MainCanvas, then send the
 * notifications that the header, the routers, the list pager and the device send, and check the
 * rows, buttons and popup texts that result. Watch records named notifications in order so a route
 * can be compared as a joined string. Mute takes the app's own actions off names whose pages are
 * not built. Most tests use Boot with the "home" data; the two header tests instead create the
 * scene, build the header and then run the start, so that the header exists before the nav is
 * fetched.
 */
using System.Collections.Generic;
using System.Linq;
using DorvaRo;
using Horizon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 17 and 19: the home header and pages, the routers and the list grid, and the local media page.
public class HomeLocalPagesTests
{
    // records the notifications of the given names, in order
    class Watch : IBaseEventAction
    {
        public readonly List<NotificationData> seen = new List<NotificationData>();
        /// <summary>
        /// Registers with the notifier for each name in the constructor; seen keeps the
        /// notifications in arrival order, and tests Clear it between sends.
        /// </summary>
        public Watch(params string[] names) { foreach (string n in names) App.Notifier.RegisterObserver(n, this); }
        public void HandleNotification(NotificationData notification) { seen.Add(notification); }
        public List<string> ListNotificationString() { return null; }
    }

    static string Content { get { return TestProgram.Data("home"); } }

    // a view as its prefab would be: BFUIPanel and the view class, under MainCanvas/Root (or PopRoot)
    static T View<T>(string name, bool active = true, string rootName = "Root") where T : Component
    {
        GameObject root = GameObject.Find("MainCanvas/" + rootName);
        if (root.GetComponent<RectTransform>() == null)
            root.AddComponent<RectTransform>();   // a canvas's children are laid out by RectTransforms
        GameObject go = new GameObject(name, typeof(RectTransform));
        // Pages default to inactive, and the active flag is set before parenting, so a page's
        // scripts stay asleep until the view is opened.
        go.SetActive(active);
        go.transform.SetParent(root.transform);
        go.AddComponent<BFUIPanel>();
        return go.AddComponent<T>();
    }

    // a child object with the given components
    static GameObject Child(Component parent, string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
        foreach (System.Type t in components)
            go.AddComponent(t);
        return go;
    }

    // a button with a Text child of the given name (and empty children of the other names)
    static BFButton Button(Component parent, string name, string label = "Text", params string[] children)
    {
        BFButton btn = Child(parent, name, typeof(BFButton)).GetComponent<BFButton>();
        // The label child becomes the button's text, which tests read as
        // Find<BFButton>(...).text.text.
        btn.text = Child(btn, label, typeof(Text)).GetComponent<Text>();
        foreach (string c in children)
            Child(btn, c);
        return btn;
    }

    static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
    }

    // the home video page as its prefab is: its sections, and the list grid shown on demand
    static void HomeVideoPage()
    {
        HomeVideoView page = View<HomeVideoView>("HomeVideoView", false);
        // bindSectionViews names the section views that the home page binds to when it opens.
        page.gameObject.AddComponent<BindSectionViewContainer>().bindSectionViews =
            new[] { "ChannelColumnLeftView", "MainDetailsView", "ListFilterView", "MarketCategorySeriesView" };
        ChannelColumnLeftView left = View<ChannelColumnLeftView>("ChannelColumnLeftView", false);
        for (int i = 0; i < 5; i++)
        {
            BFButton btn = Button(left, "Left" + i);
            btn.gameObject.AddComponent<Image>();
            Child(btn, "icon", typeof(Image), typeof(BFImageConfig));
        }
        HomeDetailsView tiles = View<HomeDetailsView>("MainDetailsView", false);
        Button(tiles, "MoreContentItem");
        Child(tiles, "BannerRoot");
        GameObject normal = Child(tiles, "NormalRoot");
        // The grid has nine tiles and nine list items; the pager test relies on page 3 starting at
        // item 18.
        for (int i = 0; i < 9; i++)
            Button(normal.transform, "Tile" + i, "TitleText").gameObject.AddComponent<ContentItem>();
        View<ListFilterView>("ListFilterView", false);
        MarketCategorySeriesView series = View<MarketCategorySeriesView>("MarketCategorySeriesView", false);
        for (int i = 0; i < 3; i++)
            Button(series, "Series" + i);
        ListDetailsView list = View<ListDetailsView>("ListDetailsView", false);
        // _bgObj is non-public, so it is set through SetField's reflection.
        SetField(list, "_bgObj", Child(list, "Bg"));
        for (int i = 0; i < 9; i++)
            Button(list, "Item" + i, "ListText", "RankImage");
    }

    // the local page as its prefab is: the tab column, the sort and refresh buttons, and the four
    // list panels (two rows each) that share one status text
    static MainLocalDetailsView LocalPage()
    {
        HomeLocalView page = View<HomeLocalView>("HomeLocalView", false);
        page.gameObject.AddComponent<BindSectionViewContainer>().bindSectionViews =
            new[] { "MainLocalLeftView", "MainLocalCategoryView", "MainLocalDetailsView" };
        MainLocalLeftView left = View<MainLocalLeftView>("MainLocalLeftView", false);
        left.localBtn = Button(left, "Local");
        left.downloadBtn = Button(left, "Download");
        left.downloadedBtn = Button(left, "Downloaded");
        left.flyBtn = Button(left, "Fly");
        MainLocalCategoryView sort = View<MainLocalCategoryView>("MainLocalCategoryView", false);
        sort.RefreshBfButton = Button(sort, "Refresh");
        sort.sortByTimeBtn = Button(sort, "ByTime");
        sort.sortByNameBtn = Button(sort, "ByName");
        sort.sortByLengthBtn = Button(sort, "BySize");
        MainLocalDetailsView details = View<MainLocalDetailsView>("MainLocalDetailsView", false);
        details.text = Child(details, "Status", typeof(Text)).GetComponent<Text>();
        RectTransform[] panels = new RectTransform[4];
        string[] names = { "LocalList", "DownloadList", "DownloadedList", "FlyList" };
        for (int p = 0; p < 4; p++)
        {
            BFLocalDetail list = Child(details, names[p], typeof(BFLocalDetail)).GetComponent<BFLocalDetail>();
            panels[p] = list.GetComponent<RectTransform>();
            for (int i = 0; i < 2; i++)
            {
                BFSelectablePanel row = Child(list, names[p] + i, typeof(BFSelectablePanel)).GetComponent<BFSelectablePanel>();
                // Each row holds a Play and a Delete button plus the name, size and image children
                // that the list fills.
                row.items.Add(Button(row, "Play", "InstallText", "IconInstall", "Icon"));
                row.items.Add(Button(row, "Delete"));
                Child(row, "nameText", typeof(Text));
                Child(row, "sizeText", typeof(Text));
                Child(row, "DefaultIcon");
                Child(row, "ContentImage", typeof(BFRawImage));
                list.items.Add(row);
            }
        }
        details.localRect = panels[0];
        details.downloadRect = panels[1];
        details.downloadedRect = panels[2];
        details.flyRect = panels[3];
        return details;
    }

    static string Row(string name)
    {
        // Finds the row anywhere under Root, inactive included, and returns its "nameText" text;
        // Row("LocalList0") is the first local row.
        return Find<Transform>(name).Find("nameText").GetComponent<Text>().text;
    }

    // the confirmation popup with the buttons and the text it looks up
    static Text Popup()
    {
        ConfirmationUI popup = View<ConfirmationUI>("ConfirmationView", false, "PopRoot");
        Button(popup, "OKBtn");
        Button(popup, "CancelBtn");
        return Child(popup, "ContentText", typeof(Text)).GetComponent<Text>();
    }

    // takes the actions listening to these names off them, for pages whose views a test does not build
    static void Mute(params string[] names)
    {
        // Every type name in the assembly is tried as an action name. Types with no action, or
        // actions that list no names, are skipped, and only the given names that the action
        // listens to are removed.
        foreach (System.Type type in typeof(BaseViewAction).Assembly.GetTypes())
        {
            BaseViewAction action = App.Notifier.UIRegister.GetAction(type.Name);
            if (action != null && action.ListNotificationString() != null)
                foreach (string name in names.Intersect(action.ListNotificationString()))
                    App.Notifier.RemoveObserver(name, action);
        }
    }

    static T Find<T>(string name) where T : Component
    {
        // Searches inactive objects too and takes the first with the name; First throws if none
        // matches.
        return GameObject.Find("MainCanvas/Root").GetComponentsInChildren<T>(true).First(c => c.name == name);
    }

    static CommonListItemVO Item(string type, string subtype = "0")
    {
        CommonListItemVO item = new CommonListItemVO();
        item.type = type;
        item.subtype = subtype;
        item.title = "item " + type;
        item.url = new CommonNavItemUrlVO();
        // The URLs follow the type, so Item("10") asks for "1/list/10.js" and "1/nav_block/10.js".
        item.url.contents = "1/list/" + type + ".js";
        item.url.nav = "1/nav_block/" + type + ".js";
        return item;
    }

    [Fact]
    public void StartFetchesTheNavIntoTheHomeHeader()
    {
        // The scene is created and the header built before RunStart, which must finish within 3000
        // and return true.
        TestProgram.Prepare(Content);
        Program.CreateScene();
        HomeHeadView head = View<HomeHeadView>("MainHeadView");
        BFButton[] buttons = { Button(head, "Nav0"), Button(head, "Nav1"), Button(head, "Nav2") };
        View<HomeVideoView>("HomeVideoView", false);
        Assert.True(Program.RunStart(3000));

        // with no page open yet, the first nav entry's page is opened
        Assert.True(TestProgram.StepUntil(() => App.UIMgr.GetTopStackView() != null));
        Assert.Equal("HomeVideoView", App.UIMgr.GetTopStackView().viewName);
        Assert.Equal("Video", buttons[0].text.text);
        Assert.Equal("Local", buttons[1].text.text);
        // Only two nav entries are shown, so the third header button is hidden.
        Assert.False(buttons[2].gameObject.activeSelf);
    }

    [Fact]
    public void RoutersSendEachItemTypeOnToItsNotification()
    {
        TestProgram.Boot(Content);
        HomeVideoPage();
        App.UIMgr.OpenView("HomeVideoView");
        string[] details = { "OpenOnlineMovieDetailView", "OpenPanoramaPictureDetailView", "OpenPanoramaRoamDetailView",
            "OpenOnline360MovieDetailView", "OpenLiveDetailView", "OpenGameDetailView", "OpenGameDetailView", "OpenTopicDetailView" };
        string[] centre = { "CallMainListDetailsViewProxyStart", "SetRightListFilter", "CallCategoryNavProxyBack",
            "CallCenterMainDetailsProxyStart", "ClearListDetailsView" };
        Mute(details);   // the detail pages are not built here
        Text popup = Popup();
        // Distinct is needed because OpenGameDetailView appears twice, for types 6 and 7, and
        // Watch should register once per name.
        Watch watch = new Watch(centre.Concat(details.Distinct()).ToArray());
        // Clears the record, sends, and joins the names received in order; the result is empty
        // when nothing is routed.
        string Route(string notification, CommonListItemVO item)
        {
            watch.seen.Clear();
            App.Notifier.SendNotification(notification, item);
            return string.Join(",", watch.seen.ConvertAll(n => n.Name));
        }

        // Types 10, 11 and -1 with subtype 1 fill the list and set the filter; 14 goes back to the
        // category nav; 9 starts the centre tiles; 8 opens a topic; 12 clears the list.
        Assert.Equal("CallMainListDetailsViewProxyStart,SetRightListFilter", Route("OpenChannelColumnCenterViewByType", Item("10")));
        Assert.Equal("CallMainListDetailsViewProxyStart,SetRightListFilter", Route("OpenChannelColumnCenterViewByType", Item("11")));
        Assert.Equal("CallMainListDetailsViewProxyStart,CallCategoryNavProxyBack", Route("OpenChannelColumnCenterViewByType", Item("14")));
        Assert.Equal("CallMainListDetailsViewProxyStart,SetRightListFilter", Route("OpenChannelColumnCenterViewByType", Item("-1", "1")));
        Assert.Equal("CallCenterMainDetailsProxyStart", Route("OpenChannelColumnCenterViewByType", Item("9")));
        Assert.Equal("OpenTopicDetailView", Route("OpenChannelColumnCenterViewByType", Item("8")));
        Assert.Equal("ClearListDetailsView", Route("OpenChannelColumnCenterViewByType", Item("12")));
        // Types 1 to 8 map to details[type - 1], so 6 and 7 both open the game detail.
        for (int type = 1; type <= 8; type++)
            Assert.Equal(details[type - 1], Route("DetailViewCenterProcess", Item(type.ToString())));
        // Type 15 routes to no notification and only sets the popup text; the popup is closed
        // before type 13, so the text checked next comes from that send.
        Assert.Equal("", Route("DetailViewCenterProcess", Item("15")));
        Assert.Contains("敬请期待", popup.text);
        App.UIMgr.ClosePopup();
        Route("DetailViewCenterProcess", Item("13"));
        Assert.Contains("HTML5", popup.text);
    }

    [Fact]
    public void HomeVideoPageFillsColumnTilesAndSeriesFromItsNav()
    {
        TestProgram.Boot(Content);
        HomeVideoPage();
        HeadNavItemData nav = new HeadNavItemData();
        nav.type = "9";
        nav.nav_id = "2";
        nav.url = new CommonNavItemUrlVO();
        nav.url.contents = "1/page_index/2.js";
        nav.url.nav = "1/nav_block/2.js";

        // A nav of type 9 fills the left column from its nav URL and the tiles from its contents
        // URL.
        App.Notifier.SendNotification("OpenHomeVideoView", nav);

        Assert.True(TestProgram.StepUntil(() => Find<BFButton>("Series0").text.text != ""));
        Assert.Equal("HomeVideoView", App.UIMgr.GetTopStackView().viewName);
        Assert.Equal("Movies", Find<BFButton>("Left0").text.text);
        // The nav fills fewer than three columns, so Left2 is hidden.
        Assert.False(Find<BFButton>("Left2").gameObject.activeSelf);
        Assert.Equal("Series A", Find<BFButton>("Series0").text.text);
        // the channel's tiles (type 9: the tile page) from its contents url
        Assert.True(TestProgram.StepUntil(() => Find<Text>("TitleText").text == "Tile A"));
        Assert.False(Find<BFButton>("Tile2").gameObject.activeSelf);
    }

    [Fact]
    public void ListGridRequestsEachPageByOffsetAndCount()
    {
        TestProgram.Boot(Content);
        HomeVideoPage();
        App.UIMgr.OpenView("HomeVideoView");
        Watch pager = new Watch("InitPageViewInfo");
        CommonListItemVO charts = Item("10");
        charts.url.contents = "1/list/22.js";

        // a chart (type 10) shows the grid, page 1 is asked for as items 0-8
        App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", charts);
        Assert.True(TestProgram.StepUntil(() => pager.seen.Count > 0));
        Assert.Equal("Rank 1", Find<BFButton>("Item0").text.text);
        Assert.True(Find<Transform>("Item0").Find("RankImage").gameObject.activeSelf);
        Assert.False(Find<BFButton>("Item2").gameObject.activeSelf);
        // The grid announces itself through InitPageViewInfo, whose data carries the page count
        // and the notification the pager sends on a click.
        PageViewInfo info = (PageViewInfo)pager.seen[0].Data[0];
        Assert.Equal(3, info.allPageCount);
        Assert.Equal("ListDetailsFlipOver", info.clickPageNotify);

        // the pager's page 3 is items 18-26
        App.Notifier.SendNotification(info.clickPageNotify, 3);
        Assert.True(TestProgram.StepUntil(() => Find<BFButton>("Item0").text.text == "Rank 19"));
        Assert.False(Find<Transform>("Item0").Find("RankImage").gameObject.activeSelf);
        // Page 3 has one item, so only Item0 shows, and its rank image is hidden.
        Assert.False(Find<BFButton>("Item1").gameObject.activeSelf);
    }

    [Fact]
    public void LocalPageListsAreFilledFromDeviceCallbacks()
    {
        TestProgram.Boot(Content);
        LocalPage();
        HeadNavItemData local = new HeadNavItemData();
        local.type = "-1";
        local.subtype = "3";
        local.nav_id = "100001";
        // The device's video list is set only for the local tab and emptied in finally, so the
        // later tabs and tests do not see it.
        Android.Device.UnityLocalBusiness.LocalVideos =
            "[{\"name\":\"old.mp4\",\"size\":\"1MB\",\"path\":\"/v/old.mp4\",\"lastModify\":1}," +
            "{\"name\":\"new.mp4\",\"size\":\"2MB\",\"path\":\"/v/new.mp4\",\"lastModify\":2}]";
        try
        {
            // the local tab asks the device for its videos; they are listed newest first
            App.Notifier.SendNotification("OpenHomeLocalView", local, 1);
            Assert.True(TestProgram.StepUntil(() => Row("LocalList0") != ""));
            Assert.Equal("new.mp4", Row("LocalList0"));
            Assert.Equal("old.mp4", Row("LocalList1"));
        }
        finally
        {
            Android.Device.UnityLocalBusiness.LocalVideos = "[]";
        }

        // the downloaded tab: the device answers with its finished downloads
        Find<BFButton>("Downloaded").onClick();
        Android.Device.UnityPublicBusiness.Raise("sendDownLoaded",
            "[{\"res_id\":\"7\",\"title\":\"Trailer\",\"type\":1,\"size\":\"3MB\",\"versioncode\":\"1\"}]");
        Assert.True(TestProgram.StepUntil(() => Row("DownloadedList0") == "Trailer"));
        Assert.False(Find<Transform>("DownloadedList1").gameObject.activeSelf);

        // the screen-casting tab: the devices found on the LAN
        Find<BFButton>("Fly").onClick();
        Android.Device.UnityPublicBusiness.Raise("sendFlyScreenDevices", "[{\"id\":\"d1\",\"name\":\"PC\",\"ip\":\"127.0.0.1\"}]");
        Assert.True(TestProgram.StepUntil(() => Row("FlyList0") == "PC"));
        // The listed device's ip also becomes FlyScreenDeviceList.CurrentDeviceIP.
        Assert.Equal("127.0.0.1", FlyScreenDeviceList.CurrentDeviceIP);
    }

    [Fact]
    public void EmptyNavLeavesHeaderAndColumnEmpty()
    {
        // The "home-empty" data set gives a nav with no entries.
        TestProgram.Prepare(TestProgram.Data("home-empty"));
        Program.CreateScene();
        HomeHeadView head = View<HomeHeadView>("MainHeadView");
        BFButton nav0 = Button(head, "Nav0");
        HomeVideoPage();
        Assert.True(Program.RunStart(3000));

        // a nav with no entries hides the header's buttons and opens no page
        Assert.True(TestProgram.StepUntil(() => !nav0.gameObject.activeSelf));
        Assert.Null(App.UIMgr.GetTopStackView());

        // a channel with no nav url: the left column is emptied
        HeadNavItemData channel = new HeadNavItemData();
        channel.type = "9";
        channel.url = new CommonNavItemUrlVO();
        channel.url.contents = "1/page_index/2.js";
        channel.url.nav = "";
        App.Notifier.SendNotification("OpenHomeVideoView", channel);
        // Asserted with no stepping: an empty nav URL hides the column during the send itself.
        Assert.False(Find<BFButton>("Left0").gameObject.activeSelf);
    }

    [Fact]
    public void OfflineHomeOpensTheLocalPageAndDetailsOpenTheNetError()
    {
        TestProgram.Boot(Content);
        LocalPage();
        Text popup = Popup();
        // The real detail action is removed, but Watch still listens for that name, so any detail
        // sent would be recorded.
        Mute("OpenOnlineMovieDetailView");
        Watch watch = new Watch("OpenNetErrorViewAction", "OpenOnlineMovieDetailView");
        bool told = false;
        Android.Device.UnityPublicBusiness.Network = 0;
        try
        {
            // the header's nav cannot be fetched: the local page is opened and the opener told
            App.Notifier.SendNotification("OpenHomeHeadView", null, done => told = true);
            Assert.True(told);
            Assert.Equal("HomeLocalView", App.UIMgr.GetTopStackView().viewName);
            Assert.Contains("当前网络不可用", popup.text);

            // a tile's detail is not opened offline
            watch.seen.Clear();
            App.Notifier.SendNotification("DetailViewCenterProcess", Item("1"));
            // Offline, only the network error notification is sent for a tile, and no detail
            // notification.
            Assert.Equal("OpenNetErrorViewAction", string.Join(",", watch.seen.ConvertAll(n => n.Name)));
        }
        finally
        {
            Android.Device.UnityPublicBusiness.Network = 4;
        }
    }
}
