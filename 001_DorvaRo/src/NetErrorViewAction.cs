/*
 * Shows one OK popup saying the network is unavailable. While it is open, only the OK input is
 * enabled.
 */
using System.Collections.Generic;
using Horizon;
using DorvaRo;

public class NetErrorViewAction : BaseViewAction
{
	public UnityEngine.GameObject _viewObj;
	#region implemented abstract members of PlayersAction

	public override void HandleNotification (Horizon.NotificationData notification)
	{
		switch (notification.Name) {
		case NotificationKey.OpenNetErrorViewAction:
			// If the popup is already active, it is brought to the front rather than shown twice.
			if (_viewObj != null && _viewObj.gameObject.activeInHierarchy)
			{
				_viewObj.transform.SetAsLastSibling();
				return;
			}
			GALVETIXInputManager.Instance.EnableOnlyInputOK = true;
			_viewObj = App.UIMgr.ShowConfirmationOkCancel(string.Empty, "当前网络不可用，请检查你的手机设置！", false, BasePopupView.PopupView_Type.OK, "确定", string.Empty, delegate (BasePopupView.CALLBACK_BUTTON type, object obj) {
				// Input is unlocked only here, when a popup button calls back.
				GALVETIXInputManager.Instance.EnableOnlyInputOK = false;
			});
			break;

		}	
	}

	public override List<string> ListNotificationString ()
	{
		return new List<string>() {
			NotificationKey.OpenNetErrorViewAction
		};
	}

	#endregion
}
