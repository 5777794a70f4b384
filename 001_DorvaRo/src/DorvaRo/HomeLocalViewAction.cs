/*
 * Handles the two notifications that open the home local view. One opens the view for a given
 * head-navigation item and page. The other builds a default item, reopens through the first
 * notification on page 1, and then selects its head-navigation entry.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DorvaRo
{
	public class HomeLocalViewAction : BaseViewAction
	{
		private HomeLocalView _view;
		

		public override void HandleNotification (NotificationData notification)
		{
			switch (notification.Name) 
			{
                case "OpenHomeLocalView":
                    {
                        App.UIMgr.CloseViewWithoutOpen(UIManager.VIEW_TYPE.VIEW);
                        // The notification data must be an object array holding the
                        // HeadNavItemData at index 0 and an int page at index 1.
                        HeadNavItemData nav_item = (HeadNavItemData)((object[])notification.Data)[0];

                        ViewInfo vi = App.UIMgr.OpenView("HomeLocalView");
                        vi.SetBindRequestData(nav_item.type, nav_item.subtype, string.Empty, nav_item.nav_id);

                        int page = (int)((object[])notification.Data)[1];
                        // Pages below 1 are raised to 1, so both 0 and -2 open page 1.
                        if (page < 1)
                            page = 1;
                        vi.SetCurrentPageIndex(page);
                        vi.SetHorizonalVersionData(-1, 3, string.Empty, string.Empty, string.Empty, null);

                        _view = (HomeLocalView)this.ViewComponent;
                        if (_view != null)
                        {
                            _view.Init();
                        }

                        // This sends the page as it was received, not the raised one, so a page of
                        // 0 goes out as 0.
                        App.Notifier.SendNotification("LocalViewInitLeftByType", new object[] { nav_item.subtype, (int)((object[])notification.Data)[1] });
                    }
                    break;
                case "OpenDefaultHomeLocalView":
                    {
                        App.UIMgr.CloseAllViews();

                        HeadNavItemData nav_item = new HeadNavItemData();
                        nav_item.type = "-1";
                        nav_item.subtype = "3";
                        // The default item goes back through OpenHomeLocalView, so both
                        // notifications share one opening route. nav_id keeps its default value.
                        App.Notifier.SendNotification("OpenHomeLocalView", new object[] { nav_item, 1 });
                        App.Notifier.SendNotification("SetHeadNavSelectNavID", new object[] { "100001" });               
                    }
                    break;
			}
		}
		
		public override List<string> ListNotificationString ()
		{
			return new List<string> 
			{ 
                "OpenHomeLocalView",
                "OpenDefaultHomeLocalView"

			};
		}
	}
}
