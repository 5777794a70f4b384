/*
 * Opens the user-information view on OpenUserInformationView, closing any open popup first, and
 * tags the new view with client-content and history data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class UserInformationViewAction : BaseViewAction
    {
        private UserInformationView _view;

        public UserInformationViewAction() : base()
        {
        }

        #region implement
        public override void HandleNotification (NotificationData notification)
        {
            switch (notification.Name) {
            case NotificationDef.OpenUserInformationView:
                if (App.UIMgr.HasPopupOpen) {
                    App.UIMgr.ClosePopup ();
                }

                ViewInfo viewInfo = App.UIMgr.OpenView (ViewDef.UserInformationView);
                // Uses the pair ClientContent and History, the same pair that CheckSubtype's
                // History case turns into this notification. The text values are left empty and
                // the last value is null.
                viewInfo.SetHorizonalVersionData ((int)GlobalContentype.ClientContent, (int)GlobalContentSubtype.History, string.Empty, string.Empty, string.Empty, null);

                if (_view != null) {
                    // 初始化类容(导航的渠道为，账户)
                    _view.Init ();
                }
                
                break;
            }
        }

        public override List<string> ListNotificationString ()
        {
            List<string> list = new List<string> {
                NotificationDef.OpenUserInformationView
            };

            return list;
        }
        #endregion
    }
}
