/*
 * Shows or hides MarketCategorySeriesView based on category nav data. MarketCategorySeries hides
 * the view for an empty array and otherwise fills it. CallCategoryNavProxyBack hides the view at
 * once; given a non-empty url, it fetches the nav tree and sends its right_nav entries back as
 * MarketCategorySeries.
 */
using System.Collections.Generic;
using DorvaRo;
namespace DorvaRo
{
    public class MarketCategorySeriesViewAction : BaseViewAction
    {
        //View组件
        MarketCategorySeriesView _view;
        private static Dictionary<string, int> _notifications = new Dictionary<string, int>();
        public MarketCategorySeriesViewAction() { }

        public override void HandleNotification(NotificationData notification)
        {
            if (ViewComponent != null)
            {
                _view = (MarketCategorySeriesView)ViewComponent;
            }
            switch (notification.Name)
            {
                case "MarketCategorySeries":
                    {
                        CommonNavLeftData[] datas = (CommonNavLeftData[])((object[])notification.Data)[0];
                        // An empty array hides the view instead of filling it; a null view is
                        // skipped in both branches.
                        if (datas.Length == 0)
                        {
                            if (_view != null)
                            {
                                _view.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            if (_view != null)
                            {
                                _view.gameObject.SetActive(true);
                                _view.SetItemContent(datas);
                            }

                        }
                    }
                    break;
                case "CallCategoryNavProxyBack":
                    {
                        if (_view != null)
                        {
                            // Hiding first keeps the view hidden until fetched data arrives, or
                            // for good when the url is empty.
                            _view.gameObject.SetActive(false);
                        }

                        string url = (string)((object[])notification.Data)[0];
                        if (!string.IsNullOrEmpty(url))
                        {
                            App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(url, delegate(CommonNavItemVO vos)
                            {
                                // The reply's right nav entries go through the
                                // MarketCategorySeries case above, which decides visibility.
                                App.Notifier.SendNotification("MarketCategorySeries", new object[] { vos.data.right_nav });
                            });
                        }
                        else if (_view != null)
                        {
                            _view.gameObject.SetActive(false);
                        }
                    }
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>
                {
                    "MarketCategorySeries",
                    "CallCategoryNavProxyBack"

                };
        }
    }
}
