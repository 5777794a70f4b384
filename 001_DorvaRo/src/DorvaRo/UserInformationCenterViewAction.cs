/*
 * Forwards pager clicks to the history view and resets its page number.
 */
using System.Collections.Generic;
using DorvaRo;

namespace DorvaRo
{
    public class UserInformationCenterViewAction : BaseViewAction
    {
        private UserInformationCenterView _view;
        public override void HandleNotification(NotificationData notification)
        {
            if (_view == null)
            {
                _view = (UserInformationCenterView)ViewComponent;
            }
            switch (notification.Name)
            {
                case "UserPage":
                    // Data must be an object array of two boxed ints, page then total. The
                    // unboxing casts throw for any other element type.
                    _view.ReadByPage((int)((object[])notification.Data)[0],
                              (int)((object[])notification.Data)[1]);
                    break;

                case "ResetPage":
                    // Sets the page back to 1, so the next open requests the first page.
                    if (null != _view)
                    {

                        _view.ResetPage();
                    }
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>
        {
            "UserPage",
            "ResetPage"
            
        };
        }
    }
}
