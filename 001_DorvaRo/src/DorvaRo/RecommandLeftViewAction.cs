/*
 * Forwards "CallRecommandLeftProxyBack" to RecommandLeftView and ignores it while no view is
 * known.
 */
#region using

using System.Collections.Generic;
using DorvaRo;
using UnityEngine;

#endregion

namespace DorvaRo
{
  public class RecommandLeftViewAction : BaseViewAction
  {
    #region members

    RecommandLeftView _view;

    #endregion

    #region methods

    public override void HandleNotification(NotificationData notification)
    {
      if (null != ViewComponent)
      {
        _view = (RecommandLeftView)ViewComponent;
      } 

      switch (notification.Name)
      {
        case "CallRecommandLeftProxyBack":
          if (_view == null)
          {
            return;
          }
          // Element 0 of the object[] payload must be a CommonNavLeftData array.
          CommonNavLeftData[] datas = (CommonNavLeftData[])(((object[])notification.Data)[0]);
          _view.SetItemContent(datas);
          break;
      }
    }

    public override List<string> ListNotificationString()
    {
      List<string> list = new List<string>()
      {
        "CallRecommandLeftProxyBack"
      };
      return list;
    }

    #endregion
  }
}
