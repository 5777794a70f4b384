/*
 * Routes the ClearCache notification to the bound CacheDetailView.
 */
using System.Collections.Generic;
using Horizon;
using DorvaRo;

namespace DorvaRo
{
	public class CacheDetailViewAction :BaseViewAction
	{
		#region variable
		private CacheDetailView _view;
		#endregion

		#region implemented abstract members of PlayersAction

		public override void HandleNotification (Horizon.NotificationData notification)
		{
			switch (notification.Name) {

			case NotificationKey.ClearCache:
				if (_view == null) {
					// ViewComponent is read only once; later notifications reuse this reference.
					_view = (CacheDetailView)ViewComponent;
				}
				_view.ClearCache ();
				break;
			}	
		}

		public override List<string> ListNotificationString ()
		{
			return new List<string>() {
				NotificationKey.ClearCache
			};
		}

		#endregion

	}
}
