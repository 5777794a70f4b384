/*
 * Opens and fills the home video view in two steps. "OpenHomeVideoView" closes the current view
 * and opens "HomeVideoView". It stores request data built from the payload's first element, which
 * is a HeadNavItemData or a CommonNavLeftData, and an optional string second element. It then
 * re-sends the same payload as "SetHomeVideoViewData". That handler notifies the center and
 * category columns and asks CommonNavProxy for nav info. The callback picks the current left nav
 * id and forwards the result to the left column and the category series. The callback reads _view,
 * which is assigned only in the open case, so the open notification must come first.
 */
using System.Collections.Generic;

namespace DorvaRo
{
  public class HomeVideoViewAction : BaseViewAction
  {
    #region members

    /// <summary>
    /// Assigned only in the "OpenHomeVideoView" branches and read inside the nav-info callbacks of
    /// "SetHomeVideoViewData".
    /// </summary>
    HomeVideoView _view;

    #endregion

    #region methods

    public override void HandleNotification(NotificationData notification)
    {

      switch (notification.Name)
      {
        case "OpenHomeVideoView":
          App.UIMgr.CloseViewWithoutOpen(UIManager.VIEW_TYPE.VIEW);
          // The payload must be an object[] whose first element picks the branch; with any other
          // type no view is opened, yet "SetHomeVideoViewData" is still sent below.
          if( ((object[])notification.Data)[0] is HeadNavItemData )
          {
            HeadNavItemData headNavData = (HeadNavItemData)(((object[])notification.Data)[0]);
            ViewInfo channelColumnInfo = App.UIMgr.OpenView("HomeVideoView");
            // The optional second element is a string passed as the fourth bind argument; a
            // one-element payload passes null instead.
            if( ((object[])notification.Data).Length > 1 )
            {
              channelColumnInfo.SetBindRequestData(headNavData.type, headNavData.subtype, headNavData.url, (string)((object[])notification.Data)[1]);
            }
            else
            {
              channelColumnInfo.SetBindRequestData(headNavData.type, headNavData.subtype, headNavData.url, null);
            }
            // Captured after OpenView so the later nav-info callback can set the current nav id on
            // this view.
            _view = (HomeVideoView)ViewComponent;
          }
          else if( ((object[])notification.Data)[0] is CommonNavLeftData )
          {
              CommonNavLeftData commonNavData = (CommonNavLeftData)(((object[])notification.Data)[0]);
              ViewInfo channelColumnInfo = App.UIMgr.OpenView("HomeVideoView");
              if( ((object[])notification.Data).Length > 1 )
              {
                  channelColumnInfo.SetBindRequestData(commonNavData.type, commonNavData.subtype, commonNavData.url, (string)((object[])notification.Data)[1]);
              }
              else
              {
                  channelColumnInfo.SetBindRequestData(commonNavData.type, commonNavData.subtype, commonNavData.url, null);
              }
              _view = (HomeVideoView)ViewComponent;
          }
          // Forwards the unchanged payload, so the data step sees the same optional second string.
          App.Notifier.SendNotification("SetHomeVideoViewData", (object[])notification.Data);
          break;
        case "SetHomeVideoViewData":
          if( ((object[])notification.Data)[0] is HeadNavItemData )
          {
            HeadNavItemData headNavItemData = (HeadNavItemData)(((object[])notification.Data)[0]);
            ViewInfo topStackView = App.UIMgr.GetTopStackView();
            // Marks the head nav id as selected on whatever view is on top of the stack.
            topStackView.SetBindRequestData(headNavItemData.nav_id, "SetHeadNavSelectNavID", false, false);
            App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", (object[])notification.Data);
            App.Notifier.SendNotification("CallCategoryNavProxyBack", string.Empty);
            // The result arrives in the callback, which needs vos.data.left_nav and right_nav when
            // data is present.
            App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(headNavItemData.url.nav, vos =>
            {
              // A null result or one without data is still forwarded so the left column can react
              // to the failed load.
              if (vos == null || vos.data == null)
              {
                App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", vos);
                return;
              }
  
              // "-1000" marks that no type came with the payload. Payload [item] or [item, ""]
              // keeps "-1000" and selects the first left nav; [item, "5"] sets type "5" and leaves
              // the nav id alone.
              string type = "-1000";
              if( ((object[])notification.Data).Length > 1 )
              {
                string par = ((string)((object[])notification.Data)[1]);
                if (!string.IsNullOrEmpty(par))
                {
                  type= par;
                }
              }
              if (type == "-1000")
              {
                // An empty left nav only logs an error; the notifications below are still sent.
                if (vos.data.left_nav.Length > 0)
                {
                  _view.CurrentViewOnfo.SetCurrentNavId(vos.data.left_nav[0].nav_id);
                }
                else
                {
                  UnityEngine.Debug.LogError("vos.data.left_nav.Length  == 0 " );
                }
              }
              // Sends the type along so the left column can tell a given type from the "-1000"
              // default.
              App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", vos, type);
              App.Notifier.SendNotification("MarketCategorySeries", new object[] { vos.data.right_nav });
            });
            
          }
          else if( ((object[])notification.Data)[0] is CommonNavLeftData )
          {
            CommonNavLeftData commonNavData = (CommonNavLeftData)(((object[])notification.Data)[0]);
            App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", (object[])notification.Data);
            App.Notifier.SendNotification("CallCategoryNavProxyBack", string.Empty);
            App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(commonNavData.url.nav, vos =>
            {
              if (vos == null || vos.data == null)
              {
                App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", vos);
                return;
              }

              string type = "-1000";
              if( ((object[])notification.Data).Length > 1 )
              {
                string par = ((string)((object[])notification.Data)[1]);
                if (!string.IsNullOrEmpty(par))
                {
                  type= par;
                }
              }
              
              if (type == "-1000")
              {
                if (vos.data.left_nav.Length > 0)
                {
                  _view.CurrentViewOnfo.SetCurrentNavId(vos.data.left_nav[0].nav_id);
                }
                else
                {
                  UnityEngine.Debug.LogError("vos.data.left_nav.Length  == 0 " );
                }
              }
              
              App.Notifier.SendNotification("CallChannelColumnLeftProxyBack", vos, type);
              App.Notifier.SendNotification("MarketCategorySeries", new object[] { vos.data.right_nav });
            });
            
          }
          break;
      }
    }

    /// <summary>
    /// Only these two names are delivered to HandleNotification.
    /// </summary>
    public override List<string> ListNotificationString()
    {
      List<string> list = new List<string>()
      {
          "OpenHomeVideoView",
          "SetHomeVideoViewData",
      };
      return list;
    }

    #endregion
  }
}
