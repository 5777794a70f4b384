/*
 * Opens the market home view and loads its navigation. OpenHomeMarketView closes the current view,
 * opens HomeMarketView, stores the head nav's request data on it, and forwards the same payload as
 * SetHomeMarketViewData. That handler marks the nav id on the top view, asks other views to open
 * the column center and clear the category series, and then fetches the nav tree. The fetched left
 * and right parts go out as CallChannelColumnLeftProxyBack and MarketCategorySeries.
 */
using Horizon;
using System.Collections.Generic;
using DorvaRo;

namespace DorvaRo
{
    public class HomeMarketViewAction : BaseViewAction
    {
        //View组件,
        HomeMarketView _view;
        private static Dictionary<string, int> _notifications = new Dictionary<string, int>();
        public HomeMarketViewAction() { }

        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case "OpenHomeMarketView":
                    {
                        App.UIMgr.CloseViewWithoutOpen(UIManager.VIEW_TYPE.VIEW);
                        HeadNavItemData headData = (HeadNavItemData)((object[])notification.Data)[0];
                        ViewInfo info = App.UIMgr.OpenView("HomeMarketView", null, false, false);
                        // An optional second string element becomes the fourth request value;
                        // without it that slot is null.
                        if (((object[])notification.Data).Length > 1)
                        {
                            info.SetBindRequestData(headData.type, headData.subtype, headData.url, (string)((object[])notification.Data)[1], null, null);
                        }
                        else
                        {
                            info.SetBindRequestData(headData.type, headData.subtype, headData.url, null, null, null); 
                        }
                        // _view is set only here, so the nav callback below depends on
                        // OpenHomeMarketView having run first.
                        _view = (HomeMarketView)ViewComponent;
                        App.Notifier.SendNotification("SetHomeMarketViewData", (object[])notification.Data);
                    }
                    break;
                case "SetHomeMarketViewData":
                    {
                        HeadNavItemData headData = (HeadNavItemData)((object[])notification.Data)[0];
                        ViewInfo info = App.UIMgr.GetTopStackView();
                        info.SetBindRequestData(headData.nav_id, "SetHeadNavSelectNavID", false, false);
                        App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", (object[])notification.Data);
                        // An empty url makes the category series handler hide that view without
                        // fetching anything.
                        App.Notifier.SendNotification("CallCategoryNavProxyBack", new object[] { string.Empty });
                        App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(headData.url.nav, delegate(CommonNavItemVO vos)
                        {
                            // A failed fetch still sends the left-nav notification with the null
                            // or empty reply, but sends no category data.
                            if (vos == null || vos.data == null)
                            {
                                App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", new object[] { vos });
                                return;
                            }
                            // The first left nav entry becomes the current nav id; an empty left
                            // list is only logged.
                            if (vos.data.left_nav.Length > 0)
                            {
                                _view.CurrentViewOnfo.SetCurrentNavId(vos.data.left_nav[0].nav_id);
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("vos.data.left_nav.Length  == 0 ");
                            }
                            App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", new object[] { vos });
                            DebugHelper.LogError("vos.data.right_nav = " + vos.data.right_nav);
                            App.Notifier.SendNotification("MarketCategorySeries", new object[] { vos.data.right_nav });
                        });
                    }
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>
                {
                    "OpenHomeMarketView",
                    "SetHomeMarketViewData"
                };
        }
    }
}
