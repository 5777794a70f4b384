/*
 * Sends a clicked list item on to the right view, chosen by the item's type. When the network is
 * unreachable, it opens the network error view and stops. For type -1, it picks the notification
 * from a subtype map and then sets the right filter from the nav URL. Types 11, 14, 15 and 10 all
 * open the list view. Any other type, or data that is not a CommonListItemVO, does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ListViewCenterAction : BaseViewAction
{
    //映射相关点击通知对象
    Dictionary<int, string> _ListViewPair;
    public ListViewCenterAction()
        : base()
    {
        _ListViewPair = new Dictionary<int, string>();
        _ListViewPair.Add(1, NotifyConstant.OpenListView);
        _ListViewPair.Add(2, NotifyConstant.OpenListView);
    }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case NotifyConstant.ListViewCenterProcess:
                if (!Services.PublicService.IsNetWorkReachable())
                {
                    App.Notifier.SendNotification(NotifyConstant.OpenNetErrorViewAction);
                    return;
                }
                if (((object[])notification.Data)[0] is CommonListItemVO)
                {
                    CommonListItemVO vo = (CommonListItemVO)((object[])notification.Data)[0];
                    // vo.type must hold a whole number for int.Parse.
                    int type = int.Parse(vo.type);
                    
                    /*
            	    nav == null:
                        次栏列表、vtabs列表、视频推荐列表
                    nav != null
                        APP下载列表　视频栏目＋
                    lefttype:
                        -1 => nav (APP列表)
                        11 => miaoba list (miaoba 列表)
                        14 => staggeredVideoType tpl (小mtv列表)
                        15 => vtabs (每日必看列表)
                        10 => ticket (门票列表)
                     */

                    if (type == -1)
                    {
                        // Forwards the same data array, so the opened view receives the clicked
                        // item as its first element.
                        App.Notifier.SendNotification(_ListViewPair[int.Parse(vo.subtype)], notification.Data);
                        // A nav URL containing "app" gets no right filter; any other nav is passed
                        // to SetRightListFilter, which loads and shows it.
                        if (vo.url.nav.Contains("app"))
                        {
                            App.Notifier.SendNotification(NotifyConstant.SetRightListFilterDisable);
                        }
                        else
                        {
                            App.Notifier.SendNotification(NotifyConstant.SetRightListFilter, vo.url.nav);
                        }
                    }
                    else if (type == 11) //小mtv　门票　草根说 列表 点击处理
                    {
                        App.Notifier.SendNotification(NotifyConstant.OpenListView, notification.Data);
                    }
                    else if (type == 14) //小mtv　门票　草根说 列表 点击处理
                    {
                        App.Notifier.SendNotification(NotifyConstant.OpenListView, notification.Data);
                    }
                    else if (type == 15) //小mtv　门票　草根说 列表 点击处理
                    {
                        App.Notifier.SendNotification(NotifyConstant.OpenListView, notification.Data);
                    }
                    else if (type == 10) //小mtv　门票　草根说 列表 点击处理
                    {
                        App.Notifier.SendNotification(NotifyConstant.OpenListView, notification.Data);
                    }
                }
                
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>()
            {
                NotifyConstant.ListViewCenterProcess
            };
    }
}
