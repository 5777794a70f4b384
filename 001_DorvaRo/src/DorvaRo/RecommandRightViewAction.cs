/*
 * Subscribes to no notifications; HandleNotification only caches the view component when one is
 * present.
 */
#region using

using System.Collections.Generic;
using DorvaRo;
using UnityEngine;

#endregion

namespace DorvaRo
{
  public class RecommandRightViewAction : BaseViewAction
  {
    #region members

    RecommandRightView _view;

    #endregion

    #region methods

    public override void HandleNotification(NotificationData notification)
    {
      if (null != ViewComponent)
      {
        _view = (RecommandRightView)ViewComponent;
      } 
    }

    public override List<string> ListNotificationString()
    {
      List<string> list = new List<string>()
      {
      };
      // An empty list means no names are delivered to this action.
      return list;
    }

    #endregion
  }
}
