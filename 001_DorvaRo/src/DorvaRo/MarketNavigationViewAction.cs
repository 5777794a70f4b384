/*
 * Shows MarketNavigationView with the nav entries from CallMarketNavProxyBack, or hides it when
 * the array is empty.
 */
using System.Collections.Generic;
using DorvaRo;
namespace DorvaRo
{
    public class MarketNavigationViewAction : BaseViewAction
    {
        //View组件
        MarketNavigationView _view;
        private static Dictionary<string, int> _notifications = new Dictionary<string, int>();
        public MarketNavigationViewAction() { }

        public override void HandleNotification(NotificationData notification)
        {
            // The view is refreshed only when a component is present; otherwise the last one set
            // is used.
            if (ViewComponent != null)
            {
                _view = (MarketNavigationView)ViewComponent;
            }
            switch (notification.Name)
            {
                case "CallMarketNavProxyBack":
                    {
                        CommonNavLeftData[] datas = (CommonNavLeftData[])((object[])notification.Data)[0];
                        // An empty array hides the view. Otherwise the view is activated before
                        // SetItemContent, so its OnEnable can collect the buttons before they are
                        // filled.
                        if (datas.Length == 0)
                        {
                            _view.gameObject.SetActive(false);
                        }
                        else
                        {
                            _view.gameObject.SetActive(true);
                            _view.SetItemContent(datas);
                        }
                    }
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>
                {

                    "CallMarketNavProxyBack"
                };
        }
    }
}
