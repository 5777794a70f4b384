/*
 * Action for the light detail view; it subscribes to no notifications and ignores any it gets.
 */
using System.Collections.Generic;
using Horizon;
using DorvaRo;

namespace DorvaRo
{
	public class LightDetailViewAction :BaseViewAction
	{
		#region variable
		private LightDetailView _view;
		#endregion

		#region implemented abstract members of PlayersAction

		public override void HandleNotification (Horizon.NotificationData notification)
		{
		}

		public override List<string> ListNotificationString ()
		{
			// The empty list means nothing is routed here.
			List<string> list = new List<string> ();
			return list;
		}

		#endregion

	}
}
