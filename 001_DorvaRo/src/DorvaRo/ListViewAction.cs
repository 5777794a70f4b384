/*
 * Opens the list view and drives its side panels. OpenListView accepts either a CommonNavLeftData
 * or a CommonListItemVO as the first data element. It opens ListView with that item's type and
 * URL, initialises it and forwards the same data as SetListViewData, which this action also
 * handles. SetListViewData asks for the centre column through OpenChannelColumnCenterViewByType.
 * If the item has a nav URL, it then fetches nav info and picks the left category id. Without a
 * nav URL, it disables both the left category list and the right filter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class ListViewAction : BaseViewAction
    {
        private ListView _view;
        public ListViewAction() : base()
        {
            
        }
        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case NotifyConstant.OpenListView:
                    // Both branches run the same steps and differ only in the type the first
                    // element is cast to.
                    if (((object[])notification.Data)[0] is CommonNavLeftData)
                    {
                        CommonNavLeftData vo = (CommonNavLeftData)((object[])notification.Data)[0];
                        // Stores the item's type, the string "1" and the item's URL as the request
                        // data of the opened view.
                        ViewInfo viewinfo = App.UIMgr.OpenView(UIViewName.ListView);
                        viewinfo.SetBindRequestData(vo.type, "1", vo.url);
                        // ViewComponent is read after OpenView; if it is still null, Init is
                        // skipped, but the data is forwarded anyway.
                        _view = (ListView)ViewComponent;
                        if (_view != null)
                        {
                            _view.Init();
                        }
                        // The whole array is forwarded, so an optional second element carrying a
                        // nav id string reaches SetListViewData unchanged.
                        App.Notifier.SendNotification(NotifyConstant.SetListViewData, notification.Data);
                    }
                    else if (((object[])notification.Data)[0] is CommonListItemVO)
                    {
                        CommonListItemVO vo = (CommonListItemVO)((object[])notification.Data)[0];
                        ViewInfo viewinfo = App.UIMgr.OpenView(UIViewName.ListView);
                        viewinfo.SetBindRequestData(vo.type, "1", vo.url);
                        _view = (ListView)ViewComponent;
                        if (_view != null)
                        {
                            _view.Init();
                        }
                        App.Notifier.SendNotification(NotifyConstant.SetListViewData, notification.Data);
                    }
                    break;
                case NotifyConstant.SetListViewData:
                    if (((object[])notification.Data)[0] is CommonListItemVO)
                    {
                        CommonListItemVO vo = (CommonListItemVO)((object[])notification.Data)[0];
                        App.Notifier.SendNotification(NotifyConstant.OpenChannelColumnCenterViewByType, notification.Data);

                        if (string.IsNullOrEmpty(vo.url.nav))
                        {
                            App.Notifier.SendNotification(NotifyConstant.SetLeftListCategoryDisable);
                            App.Notifier.SendNotification(NotifyConstant.SetRightListFilterDisable);
                            DebugHelper.Log("vo.url.nav is null ");
                        }
                        else
                        {
                            // The callback reads _view when it runs, not when the request is made.
                            App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(vo.url.nav, (vos) =>
                            {
                                //设置左边侧栏
                                if (vos.data == null)
                                {
                                    Debug.LogError("vo.url.nav is null ! : url = " + vo.url.nav);
                                }
                                else
                                {
                                    // vos.data is already known to be non-null here, so only
                                    // left_nav decides this branch.
                                    if (vos.data == null || vos.data.left_nav == null)
                                    {
                                        DebugHelper.LogError("vos.data.left_nav == null ");
                                        App.Notifier.SendNotification(NotifyConstant.SetLeftListCategoryDisable);
                                    }
                                    else
                                    {
                                        // The id defaults to 0 and is taken from the first
                                        // left-nav entry's nav_id when there is one. A second data
                                        // element that parses to a non-zero int overrides it: with
                                        // nav_id "5", a second element "12" gives 12, while "abc"
                                        // or "0" leaves 5.
                                        int id = 0;
                                        if (vos.data.left_nav.Length > 0)
                                        {
                                            // The null-conditional skips the call while _view is
                                            // null; this first call stores the raw nav_id string,
                                            // which the call below then replaces with the final
                                            // id.
                                            _view?.CurrentViewOnfo.SetCurrentNavId(vos.data.left_nav[0].nav_id);
                                            id = int.Parse(vos.data.left_nav[0].nav_id);
                                        }
                                        else
                                        {
                                            Debug.LogError("vos.data.left_nav.Length  == 0 ");
                                        }

                                        if (((object[])notification.Data).Length > 1)
                                        {
                                            int navid = 0;
                                            int.TryParse((string)((object[])notification.Data)[1], out navid);
                                            if (navid != 0)
                                            {
                                                id = navid;
                                            }
                                        }

                                        // With an empty left_nav and no override, this stores "0".
                                        _view?.CurrentViewOnfo.SetCurrentNavId(id.ToString());
                                        // Passes the nav response and the chosen id on so the left
                                        // category list can be filled and selected.
                                        App.Notifier.SendNotification(NotifyConstant.CallLeftListCategoryProxyBack, vos, id);
                                    }
                                    //设置右侧细节
                                    if (vos.data == null || vos.data.right_nav == null || vos.data.right_nav.Length == 0)
                                    {
                                        DebugHelper.LogError("vos.data.right_nav == null ");
                                        App.Notifier.SendNotification(NotifyConstant.SetRightListFilterDisable);
                                    }
                                }
                            });
                        }
                    }
                    else if (((object[])notification.Data)[0] is CommonNavLeftData)
                    {
                        // Same steps as the CommonListItemVO branch, except for the right-nav
                        // check at the end.
                        CommonNavLeftData vo = (CommonNavLeftData)((object[])notification.Data)[0];
                        App.Notifier.SendNotification(NotifyConstant.OpenChannelColumnCenterViewByType, notification.Data);

                        if (string.IsNullOrEmpty(vo.url.nav))
                        {
                            App.Notifier.SendNotification(NotifyConstant.SetLeftListCategoryDisable);
                            App.Notifier.SendNotification(NotifyConstant.SetRightListFilterDisable);
                            DebugHelper.Log("vo.url.nav is null ");
                        }
                        else
                        {
                            App.ProxyMgr.GetProxy<CommonNavProxy>().GetCommonNavInfo(vo.url.nav, (vos) =>
                            {
                                //设置左边侧栏
                                if (vos.data == null)
                                {
                                    Debug.LogError("vo.url.nav is null ! : url = " + vo.url.nav);
                                }
                                else
                                {
                                    if (vos.data == null || vos.data.left_nav == null)
                                    {
                                        DebugHelper.LogError("vos.data.left_nav == null ");
                                        App.Notifier.SendNotification(NotifyConstant.SetLeftListCategoryDisable);
                                    }
                                    else
                                    {
                                        int id = 0;
                                        if (vos.data.left_nav.Length > 0)
                                        {
                                            _view?.CurrentViewOnfo.SetCurrentNavId(vos.data.left_nav[0].nav_id);
                                            id = int.Parse(vos.data.left_nav[0].nav_id);
                                        }
                                        else
                                        {
                                            Debug.LogError("vos.data.left_nav.Length  == 0 ");
                                        }

                                        if (((object[])notification.Data).Length > 1)
                                        {
                                            int navid = 0;
                                            int.TryParse((string)((object[])notification.Data)[1], out navid);
                                            if (navid != 0)
                                            {
                                                id = navid;
                                            }
                                        }

                                        _view?.CurrentViewOnfo.SetCurrentNavId(id.ToString());
                                        App.Notifier.SendNotification(NotifyConstant.CallLeftListCategoryProxyBack, vos, id);
                                    }
                                    //设置右侧细节
                                    if (vos.data == null || vos.data.right_nav == null)
                                    {
                                        DebugHelper.LogError("vos.data.right_nav == null ");
                                        App.Notifier.SendNotification(NotifyConstant.SetRightListFilterDisable);
                                    }
                                    else
                                    {
                                        Debug.LogError("vos.data.right_nav is not null, please fix function!");
                                    }
                                }
                            });
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The two names listed here are the only notifications the switch acts on.
        /// </summary>
        public override List<string> ListNotificationString()
        {
            List<string> nomList = new List<string>();
            nomList.Add(NotifyConstant.OpenListView);
            nomList.Add(NotifyConstant.SetListViewData);
            return nomList;
        }





    }
}
