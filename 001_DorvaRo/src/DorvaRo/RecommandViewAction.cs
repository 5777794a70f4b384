/*
 * Opens the recommend view and loads its data. "OpenRecommandView" closes the current view, opens
 * "RecommandView" with the head nav item and "SetRecommandData" as its bind request, then sends
 * "SetRecommandData" at once. That handler marks the head nav as selected, starts loading center
 * details from url.contents, and fetches nav info. The left nav of that info goes to the left
 * menu.
 */
using System.Collections.Generic;

namespace DorvaRo
{

    public class RecommandViewAction : BaseViewAction
    {
        #region members

        RecommandView _view;

        #endregion

        #region methods

        public override void HandleNotification(NotificationData notification)
        {
            // Refreshes _view whenever ViewComponent is set, and also assigns it while _view is
            // null.
            if (_view == null || null != ViewComponent)
            {
                _view = (RecommandView)ViewComponent;
            }

            switch (notification.Name)
            {
                case "OpenRecommandView":
                    App.UIMgr.CloseViewWithoutOpen(UIManager.VIEW_TYPE.VIEW);
                    HeadNavItemData headNavData = (HeadNavItemData)(((object[])notification.Data)[0]);
                    ViewInfo recomandNav = App.UIMgr.OpenView("RecommandView");
                    recomandNav.SetBindRequestData(headNavData, "SetRecommandData", true, true);
                    // Repeated after OpenView so _view follows the newly opened view.
                    if (_view == null || null != ViewComponent)
                    {
                        _view = (RecommandView)ViewComponent;
                    }
                    App.Notifier.SendNotification("SetRecommandData", (object[])notification.Data);
                    break;
                case "SetRecommandData":
                    HeadNavItemData headNavItemData = (HeadNavItemData)(((object[])notification.Data)[0]);
                    ViewInfo topStackView = App.UIMgr.GetTopStackView();
                    topStackView.SetBindRequestData(headNavItemData.nav_id, "SetHeadNavSelectNavID", false, false);
                    App.Notifier.SendNotification(
                      "CallCenterMainDetailsProxyStart", headNavItemData.url.contents, "0");
                    App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(headNavItemData.url.nav,
                      (vos) =>
                      {
                          // A missing result is only logged, with the URL used, and the left menu
                          // is not updated.
                          if (vos != null && vos.data != null)
                          {
                              App.Notifier.SendNotification("CallRecommandLeftProxyBack",
                                new object[] { vos.data.left_nav });
                          }
                          else
                          {
                              UnityEngine.Debug.LogError("url = "+ headNavItemData.url.nav + ", is not right!");
                          }
                      });
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            List<string> list = new List<string>()
            {
              "OpenRecommandView",
            "SetRecommandData"
            };
            return list;
        }
        #endregion
    }
}
