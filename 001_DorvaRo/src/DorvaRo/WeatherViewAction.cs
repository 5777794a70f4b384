/*
 * On "OpenWeatherView", opens the weather view and initializes it the first time only. The created
 * view is cached, and later notifications leave it as it is.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class WeatherViewAction : BaseViewAction
    {
        private WeatherView _view;

        public WeatherViewAction() { }

        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case "OpenWeatherView":
                    // _view is never reset here, so each action instance opens and initializes the
                    // view at most once.
                    if (_view == null)
                    {
                        ViewInfo viewInfo = App.UIMgr.OpenView("WeatherView");
                        _view = viewInfo.viewPanel.GetComponent<WeatherView>();
                        _view.Init(true, false);
                    }

                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            List<string> list = new List<string> { "OpenWeatherView" };
            return list;
        }
    }
}
