/*
 * Connects HomeDetailsView to the center page proxy through two notifications.
 * CallCenterMainDetailsProxyStart requests the page for a url, and when the reply arrives it sends
 * CallCenterMainDetailsProxyBack, whose handler passes the item list to the view's
 * SetItemsContent. In between, the landscape url contents are stored on the view that was on top
 * at request time, but only if it is still on top.
 */
using System.Collections.Generic;
using DorvaRo;
namespace DorvaRo
{
    public class HomeDetailsViewAction : BaseViewAction
    {

        //View组件
        HomeDetailsView _view;
        private static Dictionary<string, int> _notifications = new Dictionary<string, int>();
        public HomeDetailsViewAction() { }

        public override void HandleNotification(NotificationData notification)
        {
            // The view reference is refreshed on every notification; if none has ever been set,
            // the notification is ignored.
            if (ViewComponent != null)
            {
                _view = (HomeDetailsView)ViewComponent;
            }

            if (_view == null)
            {
                return;
            }

            switch (notification.Name)
            {
                
                case "CallCenterMainDetailsProxyStart":
                    {
                        string url = (string)((object[])notification.Data)[0];
                        // dataType stays -1 unless a second string element is present, in which
                        // case that string is parsed as an integer.
                        int dataType = -1;
                        if (((object[])notification.Data).Length >1)
                        {
                            dataType = int.Parse((string)((object[])notification.Data)[1]);
                        }
                        ViewInfo viewInfo = App.UIMgr.GetTopStackView();
                        // The top view id is captured now so the callback can tell whether another
                        // view came on top before the reply arrived.
                        int curViewId = viewInfo.viewId;
                        App.ProxyMgr.GetProxy<HomeCenterPageProxy>().GetHomeCenterPageInfo(url, delegate(HomeCenterPageVO vos)
                        {
                            ViewInfo topViewInfo = App.UIMgr.GetTopStackView();
                            int newViewId = topViewInfo.viewId;
                            // Horizontal data is stored only when the same view is still on top
                            // and the reply has a landscape_url. The Back notification is sent in
                            // every case, even for a null reply.
                            if (curViewId == newViewId && vos != null && vos.data != null && vos.data.landscape_url !=null)
                            {
                                viewInfo.SetHorizonalVersionData(dataType, (int)BasicConstant.BasicPageType.DETAIL, vos.data.landscape_url.contents, string.Empty, string.Empty, null);
                            }

                            App.Notifier.SendNotification("CallCenterMainDetailsProxyBack", new object[] { vos});
                        });
                    }
                    break;
                case "CallCenterMainDetailsProxyBack":
                    {
                        HomeCenterPageVO vo = (HomeCenterPageVO)((object[])notification.Data)[0];
                        // A null reply or missing data is only logged, and the view keeps its
                        // current content.
                        if (_view != null && vo != null && vo.data != null)
                        {
                            _view.SetItemsContent(vo.data.list);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("vo.data.list =  " + (vo != null ? vo.data : null));
                        }
                        
                    }
                    break;
            }

        }

        public override List<string> ListNotificationString()
        {
            return new List<string>
                {
                    "CallCenterMainDetailsProxyStart",
                    "CallCenterMainDetailsProxyBack"
                };
        }
    }
}
