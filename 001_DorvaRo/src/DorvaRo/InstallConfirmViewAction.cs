/*
 * Opens the install confirmation popup and attaches an install jump record to the top stack view.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace DorvaRo
{
    public class InstallConfirmViewAction : BaseViewAction
    {
        private InstallConfirmView _view;

        public InstallConfirmViewAction()
        {
        }

        public override void HandleNotification(NotificationData notification)
        {
            if (ViewComponent != null)
            {
                _view = (InstallConfirmView)ViewComponent;
            }
            switch (notification.Name)
            {
            case "OpenInstallConfirmView":
                App.UIMgr.OpenPopup("InstallConfirmView", null, false);
                JumpAdditionalData jaData = new JumpAdditionalData(JumpAdditionalData.JumpAddtionType.InstallAPK);
                // Payload slots are read in order: resource id as a string, resource type, then
                // title as a string. The type is parsed from its ToString, so an int or a numeric
                // string both work and anything else throws.
                jaData.resId = (string)((object[])notification.Data)[0];
                jaData.resType = int.Parse(((object[])notification.Data)[1].ToString());
                jaData.resTitle = (string)((object[])notification.Data)[2];
                // This is read after the popup opens, so the record goes to whichever view is on
                // top at that point.
                ViewInfo topInfo = App.UIMgr.GetTopStackView();
                topInfo.SetHorizonalVersionAdditionalData(jaData);
                DebugHelper.Log("jaData"+jaData);

                break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>()
        { "OpenInstallConfirmView" };
        }
    }
}
