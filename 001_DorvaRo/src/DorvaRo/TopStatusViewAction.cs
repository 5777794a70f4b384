/*
 * Registered by TopStatusView; it subscribes to no notifications and only caches the view
 * component the first time HandleNotification runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
	public class TopStatusViewAction : BaseViewAction
	{
		TopStatusView _view;

		public TopStatusViewAction() { }

		public override void HandleNotification (NotificationData notification)
		{
			if (_view == null )
			{
				_view = (TopStatusView)ViewComponent;
			}
			    
		}

		public override List<string> ListNotificationString ()
		{
			List<string> list = new List<string> ();

			return list;
		}
	}
}
