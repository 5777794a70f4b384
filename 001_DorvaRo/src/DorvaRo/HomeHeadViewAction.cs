/*
 * Drives the home page's head navigation bar through notifications. Opening it shows the
 * persistent head view, keeps the caller's completion callback and requests the navigation data
 * for the default URL. The proxy's answer comes back as "CallHeadNavProxyBack", which fills the
 * view and then runs and clears the stored callback. When the network is unreachable, a local home
 * view opens with a fixed navigation id selected, and the callback runs at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
	public class HomeHeadViewAction : BaseViewAction
	{
		private HomeHeadView _view;
		/// <summary>
		/// Held from OpenHomeHeadView until the first completion, then cleared after being called
		/// so a later completion does not call it again.
		/// </summary>
		private Action<object> openRecommandViewCompleteCallback;

		public HomeHeadViewAction(){}

		public override void HandleNotification (NotificationData notification)
		{
			// Re-read on each notification so every case uses the current view component.
			if(ViewComponent!=null)
            {
				_view = (HomeHeadView)ViewComponent;
			}

			switch (notification.Name) 
			{
			case "OpenHomeHeadView":
				App.UIMgr.ShowPersistentView("MainHeadView");
				this.openRecommandViewCompleteCallback = notification.Callback;
                // Sent with only the URL, so the start case falls back to the nav id "-1000".
                App.Notifier.SendNotification("CallHeadNavProxyStart", SysDef.START_DEFAULT_URL);
				if(!Services.PublicService.IsNetWorkReachable())
                {
					HeadNavItemData item = new HeadNavItemData();
					item.type = "-1";
					item.subtype = "3";
					App.Notifier.SendNotification("OpenHomeLocalView", item, 1);
					App.Notifier.SendNotification("SetHeadNavSelectNavID", "100001");
					if(this.openRecommandViewCompleteCallback != null)
                    {
                        this.openRecommandViewCompleteCallback(null);
                        this.openRecommandViewCompleteCallback = null;
                    }
				}
				break;
			case "CallHeadNavProxyStart":
				string url = (string)((object[])notification.Data)[0];
				string curNavId = "-1000";
				// A non-empty second element chooses which nav is selected once the data arrives;
				// otherwise "-1000" is passed on.
				if(((object[])notification.Data).Length > 1)
                {
					string tempNavId = (string)((object[])notification.Data)[1];
					if(!string.IsNullOrEmpty(tempNavId))
					{
						curNavId = tempNavId;
					}
				}
				// curNavId is captured by the callback and sent as the second element, which
				// CallHeadNavProxyBack reads as setNavId.
				App.ProxyMgr.GetProxy<HeadNavProxy>().GetHeadNavInfo(url,(HeadNavVO vos)=>{
					App.Notifier.SendNotification("CallHeadNavProxyBack",vos, curNavId);
				});
				break;
			case "CallHeadNavProxyBack":
                HeadNavVO navBackVo = (HeadNavVO)((object[])notification.Data)[0];
				string setNavId = (string)((object[])notification.Data)[1];
				if(_view!=null)
                {
					_view.SetContent(navBackVo, setNavId);
				}
				else
                {
					Debug.LogError("CallHeadNavProxyBack view is null");
				}
				// Runs whether or not the view was filled, so the opener gets its completion even
				// when the view is missing.
				if(this.openRecommandViewCompleteCallback != null)
                {
                    this.openRecommandViewCompleteCallback(null);
                    this.openRecommandViewCompleteCallback = null;
                }
				break;
			case "SetHeadNavSelectNavID":
				string navId = (string)((object[])notification.Data)[0];
				if(_view!=null)
                {
					_view.SetSelectNav(navId);
				}
				else
                {
					Debug.LogError("CallHeadNavProxyBack view is null");
				}
				break;
			case "ClickHeadNavByIndex":
				int direction = (int)((object[])notification.Data)[0];
				_view.ClickBtnByDirection(direction);
				break;
			}
		}

		public override List<string> ListNotificationString ()
		{
            return new List<string> { "OpenHomeHeadView", "CallHeadNavProxyStart", "CallHeadNavProxyBack", "SetHeadNavSelectNavID", "ClickHeadNavByIndex"};
        }
	}
}
