/*
 * Routes panorama playback notifications to PlayPanoramaView. The open case checks the network
 * unless the item is local, opens the view, and starts playback. The other cases forward close,
 * refresh, sphere, input, seek, volume, gyro and 4K events to the view. The view reference is
 * cached only by the open case. Until then every other case is skipped, and most cases also
 * require the view to be active in the hierarchy.
 */
using System;
using System.Collections.Generic;
using Horizon;
using DorvaRo;

namespace DorvaRo
{
	public class PlayPanoramaViewAction :BaseViewAction
	{
		#region variable
		private PlayPanoramaView _view;
		#endregion

		#region implemented abstract members of PlayersAction

		public override void HandleNotification(Horizon.NotificationData notification)
		{
			switch (notification.Name)
			{
			case NotificationKey.OpenPanoramaVideoPlayView:
				{
					// Data is an object array. A first item of LocalData or LocalVideoVO skips the
					// network check.
					if (((object[])notification.Data)[0] is LocalData || ((object[])notification.Data)[0] is LocalVideoVO)
					{
						// 本地播放不需要判断连接
					}
					else if (!Services.PublicService.IsNetWorkReachable())
					{
						App.Notifier.SendNotification(NotificationKey.OpenNetErrorViewAction);
						// Returns before opening anything, so no playback starts while offline.
						return;
					}
					ViewInfo viewInfo = null;
					// Only the fourth argument changes: it is true when VideoPlayView is already
					// showing.
					if (App.UIMgr.IsViewShow("VideoPlayView"))
					{
						viewInfo = App.UIMgr.OpenView("PanoramaVideoPlayView", null, false, true);
					}
					else
					{
						viewInfo = App.UIMgr.OpenView("PanoramaVideoPlayView", null, false, false);
					}
					if (viewInfo != null)
					{
						// Horizontal version data is reset to zeros and empty strings on each
						// open.
						viewInfo.SetHorizonalVersionData(0, 0, string.Empty, string.Empty, string.Empty);
					}
					if (_view == null)
					{
						// ViewComponent is read after OpenView, and only while nothing has been
						// cached yet.
						_view = (PlayPanoramaView)ViewComponent;
					}

					// Receives the whole notification, so StartPlay reads its own data from it.
					_view.StartPlay(notification);
				}
				break;
			case NotificationKey.ClosePanoramaVideoPlayView:
				if (_view != null)
				{
					// Back(false) runs only once a view is cached; the log line runs either way.
					_view.Back(false);
				}
				DebugHelper.Log("ClosePanoramaVideoPlayView");
                    
				break;
			case NotificationKey.PanoramaVideoPlayRefresh:
				if (_view != null)
				{
					_view.ResetState();
				}
				break;
			case NotificationKey.PanoramaVideoPlayCreateSphere:
				{
					if (_view != null)
					{
						// Data holds two ints, decode then mode, cast to Video3DType and
						// VideoModelType. Both calls receive the same pair.
						int decode = (int)((object[])notification.Data)[0];
						int mode = (int)((object[])notification.Data)[1];
						_view.SetDecode((Video3DType)decode, (VideoModelType)mode);
						_view.JudgeModeType((Video3DType)decode, (VideoModelType)mode);
					}
				}
				break;
			case NotificationKey.PanoramaVideoPlayCreate:
				// Subscribed, but does nothing.
				break;


			case NotificationKey.InputMenuUp:
				if (_view != null && _view.gameObject.activeInHierarchy)
				{
					_view.Show();
				}
				break;
			case NotificationKey.InputVolumeDown:
			// Both volume keys run the same update; no direction is passed.
			case NotificationKey.InputVolumeUp:
				if (_view != null && _view.gameObject.activeInHierarchy)
				{
					_view.UpdateVolume();
				}
				break;
			case NotificationKey.InputLeft:
				if (_view != null && _view.gameObject.activeInHierarchy)
				{
					_view.PlayBack();
				}
				break;
			case NotificationKey.InputRight:
				if (_view != null && _view.gameObject.activeInHierarchy)
				{
					_view.PlayForward();
				}
				break;
			case NotificationKey.CloseSettingView:
				if (_view != null && _view.gameObject.activeInHierarchy)
				{
					_view.CloseSettingView();
				}
				break;
			case NotificationKey.ResetGyro:
				if (_view != null && _view.gameObject.activeInHierarchy)
				{
					_view.ResetGyro();
				}
				break;
			case NotificationKey.InputLeftDown:
			case NotificationKey.InputRightDown:
				{
					// One case serves both keys, and the notification name picks the seek
					// direction.
					bool isRight = notification.Name.Equals(NotificationKey.InputRightDown);
					if (_view != null && _view.gameObject.activeInHierarchy)
					{
						_view.StartSeek(isRight);
					}
				}
				break;
			case NotificationKey.InputLeftUp:
			// Releasing either key stops the seek.
			case NotificationKey.InputRightUp:
				if (_view != null && _view.gameObject.activeInHierarchy)
				{
					_view.StopSeek();
				}
				break;
			case NotificationKey.ReadyOpenPanoramaVideoPlayView:
				if (_view != null && _view.gameObject.activeInHierarchy)
				{
					// Data is passed on as the object array.
					_view.Show4k((object[])notification.Data);
				}
				break;
			}
		}

		public override List<string> ListNotificationString()
		{
			return new List<string>() {
				NotificationKey.OpenPanoramaVideoPlayView,
				NotificationKey.ClosePanoramaVideoPlayView,
				NotificationKey.PanoramaVideoPlayRefresh,
				NotificationKey.PanoramaVideoPlayCreateSphere,
				NotificationKey.PanoramaVideoPlayCreate,
				NotificationKey.InputVolumeUp,
				NotificationKey.InputVolumeDown,
				NotificationKey.InputLeftUp,
				NotificationKey.InputLeftDown,
				NotificationKey.InputRightUp,
				NotificationKey.InputRightDown,
				NotificationKey.InputMenuUp,
				NotificationKey.CloseSettingView,
				NotificationKey.ResetGyro,
				NotificationKey.ReadyOpenPanoramaVideoPlayView
			};
		}

		#endregion

	}
}
