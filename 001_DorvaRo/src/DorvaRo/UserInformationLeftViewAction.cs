/*
 * Action paired with the left user-information view. Its notification list is empty, so it asks
 * for no notifications and its handler does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class UserInformationLeftViewAction : BaseViewAction
    {
        private UserInformationLeftView _view;

        public UserInformationLeftViewAction() : base()
        {
        }

        #region implement
        public override void HandleNotification (NotificationData notification)
        {
        }

        public override List<string> ListNotificationString ()
        {
            List<string> list = new List<string> ();

            return list;
        }
        #endregion
    }
}
