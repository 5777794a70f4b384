/*
 * Handles skin notifications by passing them to App.SkinMgr: it opens the picker view, applies a
 * skin, or reverts to the saved one.
 */
using System;
using System.Collections.Generic;
using Mojing;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class SkinPeelerViewAction : BaseViewAction
    {
        private SkinPeelerView _view;

        public SkinPeelerViewAction()
        {

        }
        public override void HandleNotification(NotificationData notification)
        {
            if (null != ViewComponent)
            {
                _view = (SkinPeelerView)ViewComponent;
            }
            switch (notification.Name)
            {
                case "OpenSkinPeelerView":
                    App.UIMgr.OpenView(typeof(SkinPeelerView).Name);
                    break;
                case "SkinPeeler":
                    // Data is an object array: element 0 is the skin index and element 1, when
                    // present, the store flag. With a single element the flag is false, e.g. {3}
                    // calls ChangeSkin(3, false).
                    App.SkinMgr.ChangeSkin(Convert.ToInt32(((object[])notification.Data)[0]), ((object[])notification.Data).Length <= 1 ? false : Convert.ToBoolean(((object[])notification.Data)[1]));
                    break;
                case "SkinPeelerReset":
                    App.SkinMgr.ResetSkin();
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>()
            {
                "OpenSkinPeelerView",
                "SkinPeeler",
                "SkinPeelerReset"
            };
        }
    }
}
