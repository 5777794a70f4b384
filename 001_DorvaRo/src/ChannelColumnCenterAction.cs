/*
 * Routes a request to open a channel column according to its type. The first payload element may
 * be head-nav, left-nav or list-item data; from it come the type, subtype, content URL and nav id,
 * and list items also give the page to show. The type then decides which section view is shown
 * exclusively and which follow-up notifications are sent.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using DorvaRo;

public class ChannelColumnCenterAction : BaseViewAction
{
    public ChannelColumnCenterAction()
    {  }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "OpenChannelColumnCenterViewByType":
                // These defaults stay when the first payload element is none of the three data
                // types, and type -5 then falls through to the error branch.
                string type = "-5";
                string url = string.Empty;
                string subType = "-1";
                string navId = string.Empty;
                int recommendShowCurrentPage = 0;
                if (((object[])notification.Data)[0] is HeadNavItemData)
                {
                    HeadNavItemData tempData = (HeadNavItemData)((object[])notification.Data)[0];
                    type = tempData.type;
                    url = tempData.url.contents;
                    navId = tempData.url.nav;
					subType = tempData.subtype;
                }
                else if (((object[])notification.Data)[0] is CommonNavLeftData)
                {
                    CommonNavLeftData tempData = (CommonNavLeftData)((object[])notification.Data)[0];
                    type = tempData.type;
                    url = tempData.url.contents;
                    navId = tempData.url.nav;
                    subType = tempData.subtype;
                }
                else if (((object[])notification.Data)[0] is CommonListItemVO)
                {
                    CommonListItemVO tempData = (CommonListItemVO)((object[])notification.Data)[0];
					type = tempData.type;

					subType = tempData.subtype;
					url = tempData.url.contents;
					navId = tempData.url.nav;

                    // Only list items carry a page; requests from other sources leave it at 0.
                    recommendShowCurrentPage = tempData.clientCurrentPage;
                }

                // int.Parse throws if the type string is not a whole number.
                int typeTemp = int.Parse(type);
                // Types 10, 11 and 14 open the list details section. Types 10 and 11 then set the
                // right list filter, while 14 sends the category nav back instead.
                if (typeTemp == 10 || typeTemp == 11 || typeTemp == 14)
                {
                    App.UIMgr.ShowMutexSectionView("ListDetailsView", "MainDetailsView", "HomeMarketView");

                    App.Notifier.SendNotification("CallMainListDetailsViewProxyStart", url,
                     typeTemp, -1, recommendShowCurrentPage);
                    if (typeTemp == 11 || typeTemp == 10)
                    {
                        App.Notifier.SendNotification("SetRightListFilter", navId, typeTemp);
                    }
                    else
                    {
                        App.Notifier.SendNotification("CallCategoryNavProxyBack", navId, typeTemp);
                    }
                }
                else if (typeTemp == 9)
                {
                    // Type 9 opens the main details section, and the nav id is sent back only when
                    // the request came from the left nav.
                    App.UIMgr.ShowMutexSectionView("MainDetailsView", "ListDetailsView", "HomeMarketView");
                    App.Notifier.SendNotification("CallCenterMainDetailsProxyStart", url, type);

                    if (((object[])notification.Data)[0] is CommonNavLeftData)
                    {
                        App.Notifier.SendNotification("CallCategoryNavProxyBack", navId, typeTemp);
                    }
                }
                else if (typeTemp == -1 && int.Parse(subType) == 1)
                {
                    // Subtype is parsed only when the type is -1, because && stops at the first
                    // false test. Type -1 with subtype 1 opens list details and passes the subtype
                    // on.
                    App.UIMgr.ShowMutexSectionView("ListDetailsView", "MainDetailsView", "HomeMarketView");
                    App.Notifier.SendNotification("CallMainListDetailsViewProxyStart", url, typeTemp, int.Parse(subType), recommendShowCurrentPage);
                    App.Notifier.SendNotification("SetRightListFilter", navId, typeTemp);
                }
                else if (typeTemp == 8)
                {
                    // Type 8 forwards the whole payload array, unchanged, to the detail center
                    // handler.
                    App.Notifier.SendNotification("DetailViewCenterProcess", (object[])notification.Data);
                }
                else
                {
                    // Any other type, including -1 with another subtype, is logged, and the list
                    // details view is cleared.
                    Debug.LogError("Click OpenChannelColumnCenterViewByType not exist " + ((object[])notification.Data)[0] + type + ", subtype = " + subType);
                    App.Notifier.SendNotification("ClearListDetailsView");
                }
                break;
        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>()
        { "OpenChannelColumnCenterViewByType" };
    }
}
