/*
 * Routes setting notifications: it opens the settings view, swaps the single detail popup,
 * restores the menu items and re-enables focus. The view is taken lazily from ViewComponent in the
 * open cases and kept in _view. The close and "FreshFocus" cases use _view without opening
 * anything themselves.
 */
using System.Collections.Generic;

namespace DorvaRo
{
    public class SettingViewAction : BaseViewAction
    {
        private SettingView _view;

        public SettingViewAction()
        {

        }

        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case "OpenSettingView":
                    App.UIMgr.OpenView(typeof(SettingView).Name);
                    if (_view == null)
                        _view = (SettingView)ViewComponent;
                    break;
                case "OpenLightDetailView":
                    // Closes whatever popup is open first, so only one detail popup shows at a
                    // time. The cache and about cases keep the same order.
                    App.UIMgr.ClosePopup();
                    App.UIMgr.OpenPopup(typeof(LightDetailView).Name);
                    if (_view == null)
                        _view = (SettingView)ViewComponent;
                    break;
                case "OpenCacheDetailView":
                    App.UIMgr.ClosePopup();
                    App.UIMgr.OpenPopup(typeof(CacheDetailView).Name);
                    if (_view == null)
                        _view = (SettingView)ViewComponent;
                    break;
                case "OpenAboutDetailView":
                    App.UIMgr.ClosePopup();
                    App.UIMgr.OpenPopup(typeof(AboutDetailView).Name);
                    if (_view == null)
                        _view = (SettingView)ViewComponent;
                    break;

                case "CloseLightDetailView":
                case "CloseCacheDetailView":
                // All three close notifications restore full alpha on the three menu items, found
                // by child name. _view must already have been set by one of the open cases above.
                case "CloseAboutDetailViewOther":
                    {
                        _view.SetVisable(_view.GetChild("LightItem"),true);
                        _view.SetVisable(_view.GetChild("CacheItem"), true);
                        _view.SetVisable(_view.GetChild("AboutItem"), true);
                        break;
                    }
                case "FreshFocus":
                    {
                        _view.SetFocus();
                        break;
                    }
            }
        }


        /// <summary>
        /// Names this action responds to; each one matches a case in HandleNotification.
        /// </summary>
        public override List<string> ListNotificationString()
        {
            return new List<string>()
            {
                "OpenSettingView",
                "OpenLightDetailView",
                "OpenCacheDetailView",
                "OpenAboutDetailView",
                "CloseLightDetailView",
                "CloseCacheDetailView",
                "CloseAboutDetailViewOther",
                "FreshFocus"
            };

        }
    }

}
