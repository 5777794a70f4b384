/*
 * Shows or hides the right-side filter view in response to notifications. SetRightListFilter first
 * hides the view. If a nav string was given, it asks CommonNavProxy for the nav info and shows the
 * view, filled from the first right-nav entry, only when that entry has a list. In every other
 * case the view stays hidden.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class ListFilterViewAction : BaseViewAction
    {

        private ListFilterView _view;
        public ListFilterViewAction() : base()
        {

        }

        public override void HandleNotification(NotificationData notification)
        {
            // _view is refreshed from ViewComponent whenever one is present, so it follows the
            // currently bound view.
            if (ViewComponent != null)
            {
                _view = (ListFilterView)ViewComponent;
            }

            switch (notification.Name)
            {
                case NotifyConstant.SetRightListFilterDisable:
                    _view.SetDisableView(false);
                    break;
                case NotifyConstant.SetRightListFilter:
                    _view.SetDisableView(false);
                    string nav = (string)((object[])notification.Data)[0];
                    if (!string.IsNullOrEmpty(nav))
                    {
                        App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(nav, (vos) =>
                         {
                             // Only right_nav[0] is used; any further entries are ignored.
                             if (vos.data.right_nav.Length > 0 && vos.data.right_nav[0].list != null)
                             {
                                 _view.SetDisableView(true);
                                 _view.SetData(vos.data.right_nav[0]);
                             }
                         });
                    }
                    else
                    {
                        _view.SetDisableView(false);
                    }
                   
                    break;
                default:
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>()
            {
                NotifyConstant.SetRightListFilterDisable,
                NotifyConstant.SetRightListFilter
            };
        }


    }
}
