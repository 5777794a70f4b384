/*
 * Action paired with the handle-only guide view. It registers for no notification names, and its
 * handler matches one name but does nothing for it.
 */
using System.Collections.Generic;
using UnityEngine;
using DorvaRo;

public class OnlyHandleControlGuideViewAction : BaseViewAction
{


    public OnlyHandleControlGuideViewAction()
    {
    }
    
    public override void HandleNotification(NotificationData notification)
    {

        switch (notification.Name)
        {
            case "OpenOnlyJoyStickAlertView":
                
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        var res = new List<string>();
        return res;
    }
}
