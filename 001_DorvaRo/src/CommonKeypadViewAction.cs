/*
 * Listens for OpenCommonKeypad and shows the persistent KeypadView. It then hands that view the
 * input field and text carried in the notification.
 */
using System.Collections.Generic;
using Horizon;

public class CommonKeypadViewAction :BaseViewAction
{
	#region variable
	private CommonKeypadView _view;
	#endregion

	#region implemented abstract members of PlayersAction

	public override void HandleNotification (Horizon.NotificationData notification)
	{

		if (ViewComponent != null) {
			// The open case below overwrites this with the component taken from the shown object.
			_view = (CommonKeypadView)ViewComponent;
		}

		switch (notification.Name) {
		case NotificationKey.OpenCommonKeypad:
			UnityEngine.GameObject view=App.UIMgr.ShowPersistentView("KeypadView");
			_view = view.GetComponent<CommonKeypadView>();
			// Data must be an object array holding an InputField3D and then a Text, in that order,
			// as NoteView sends them. Any other shape throws on the cast.
			_view.SetRegisterInputField((Horizon.InputField3D)(((object[])notification.Data)[0]),(UnityEngine.UI.Text)(((object[])notification.Data)[1]));
			break;

		}	
	}

	public override List<string> ListNotificationString ()
	{
		return new List<string>() {
			NotificationKey.OpenCommonKeypad
		};
	}

	#endregion
}
