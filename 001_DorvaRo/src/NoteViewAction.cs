/*
 * Opens NoteView when OpenNoteView arrives; that is the only notification it handles.
 */
using System.Collections.Generic;
using Horizon;
using DorvaRo;

public class NoteViewAction :BaseViewAction
{
	#region implemented abstract members of PlayersAction

	public override void HandleNotification (Horizon.NotificationData notification)
	{
		switch (notification.Name) {
		case NotificationKey.OpenNoteView:
			App.UIMgr.OpenView("NoteView",null,false,false);
			break;
		}	
	}

	public override List<string> ListNotificationString ()
	{
		return new List<string>() {
			NotificationKey.OpenNoteView
		};
	}

	#endregion

}
