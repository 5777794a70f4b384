/*
 * View action that registers for no notification names and does nothing with any notification
 * passed to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class DisconnectHandleALertViewAction : BaseViewAction
{


    public DisconnectHandleALertViewAction()
    {
    }
    
    public override void HandleNotification(NotificationData notification)
    {
       
    }

    public override List<string> ListNotificationString()
    {
        var res = new List<string>();
        return res;
    }
}
