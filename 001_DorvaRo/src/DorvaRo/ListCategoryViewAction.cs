/*
 * Routes two notifications to ListCategoryView: a proxy result fills the list, with an optional
 * selected id, and "SetLeftListCategoryDisable" hides it. _view is refreshed from ViewComponent on
 * every notification where ViewComponent is non-null.
 */
#region using

using System.Collections.Generic;
using DorvaRo;

#endregion

namespace DorvaRo
{
    public class ListCategoryViewAction : BaseViewAction
    {
        #region members

        ListCategoryView _view;

        #endregion

        #region methods

        public override void HandleNotification(NotificationData notification)
        {
            if (null != ViewComponent)
            {
                _view = (ListCategoryView)ViewComponent;
            } 
            switch (notification.Name)
            {
                case "CallLeftListCategoryProxyBack":
                    // Element 0 must be a CommonNavItemVO; only its data.left_nav is used.
                    CommonNavItemVO data = (CommonNavItemVO)(((object[])notification.Data)[0]);
                    int currentId = 0;
                    if (((object[])notification.Data).Length > 1)
                    {
                        // The optional second element must be a boxed int, or the unboxing throws;
                        // without it, 0 selects the first slot.
                        currentId = (int)((object[])notification.Data)[1];
                    }
                    _view.SetItemContent(data.data.left_nav, currentId);
                    break;
                case "SetLeftListCategoryDisable":
                    _view.SetLeftViewDiabale();
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            List<string> list = new List<string>()
            {
                "CallLeftListCategoryProxyBack",
                "SetLeftListCategoryDisable",
            };
            return list;
        }
        #endregion
    }
}
