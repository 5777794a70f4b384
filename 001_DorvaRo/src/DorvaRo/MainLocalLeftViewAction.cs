/*
 * Handles LocalViewInitLeftByType by turning a sub type string and a page number into a tab index
 * for MainLocalLeftView. It then starts that view's InitLocalBtn coroutine on the App instance.
 * Bad input falls back to the local tab and page 1 instead of failing.
 */
using System.Collections.Generic;

namespace DorvaRo
{
    public class MainLocalLeftViewAction : BaseViewAction
    {

        //View组件
        MainLocalLeftView _view;
        private static Dictionary<string, int> _notifications = new Dictionary<string, int>();
        public MainLocalLeftViewAction() { }

        public override void HandleNotification(NotificationData notification)
        {
            _view = (MainLocalLeftView)ViewComponent;
            DebugHelper.Log("MainLocalLeftViewAction,HandleNotification");
            switch (notification.Name)
            {
                case "LocalViewInitLeftByType":
                    string subTypeStr = (string)((object[])notification.Data)[0];
                    int pageNumber = (int)((object[])notification.Data)[1];
                    // Page numbers below 1 are raised to 1, so 0 or a negative value opens the
                    // first page.
                    if (pageNumber < 1)
                    {
                        pageNumber = 1;
                    }
                    int subType;
                    // A non-numeric sub type falls back to local. Example: "abc" fails to parse
                    // and selects tab 0.
                    if (!int.TryParse(subTypeStr, out subType))
                    {
                        subType = (int)LocalType.local;
                    }
                    // Local, download, downloaded and fly map to tabs 0 to 3; any other number
                    // also falls back to tab 0.
                    if (subType == (int)LocalType.local)
                    {
                        App.Instance.StartCoroutine(_view.InitLocalBtn(0, pageNumber));
                    }
                    else if (subType == (int)LocalType.download)
                    {
                        App.Instance.StartCoroutine(_view.InitLocalBtn(1, pageNumber));
                    }
                    else if (subType == (int)LocalType.downloaded)
                    {
                        App.Instance.StartCoroutine(_view.InitLocalBtn(2, pageNumber));
                    }
                    else if (subType == (int)LocalType.fly)
                    {
                        App.Instance.StartCoroutine(_view.InitLocalBtn(3, pageNumber));
                    }
                    else
                    {
                        App.Instance.StartCoroutine(_view.InitLocalBtn(0, pageNumber));
                    }
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>
                {
                    "LocalViewInitLeftByType"
                };
        }
    }
}
