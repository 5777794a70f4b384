/*
 * Handles CloseAboutDetailView by flagging the view as closed from a button and then closing the
 * current popup.
 */
using System.Collections.Generic;
using Horizon;
using DorvaRo;

namespace DorvaRo
{
	public class AboutDetailViewAction :BaseViewAction
	{
		#region variable
		private AboutDetailView _view;
		#endregion

		#region implemented abstract members of PlayersAction

		public override void HandleNotification (Horizon.NotificationData notification)
		{
			switch (notification.Name) {
			case NotificationKey.CloseAboutDetailView:
				if (_view == null) {
					// ViewComponent is read only on the first close; later notifications reuse
					// this reference.
					_view = (AboutDetailView)ViewComponent;
				}
				// The flag is set before ClosePopup so that it is already in place when the view's
				// close logic runs.
				_view.SetIsFromButton (true);
				App.UIMgr.ClosePopup ();
				break;

			}	
		}

		public override List<string> ListNotificationString ()
		{
			return new List<string>() {
				NotificationKey.CloseAboutDetailView
			};
		}

		#endregion

	}
}
