/*
 * Routes a "DetailViewCenterProcess" notification to the notification that opens the matching
 * detail view. The first element of the notification's object array is either a CommonListItemVO
 * or a CommonNavLeftData. Its numeric type string is parsed and looked up in a fixed table built
 * in the constructor, and the same item object is sent as the data of the chosen notification.
 * When the network is unreachable, the request goes to the network-error notification before any
 * item is read.
 */
using System.Collections.Generic;
using UnityEngine;
using DorvaRo;
using static Services;

public class DetailViewCenterAction : BaseViewAction
{
    /// <summary>
    /// Maps a parsed item type to the name of the notification that opens its detail view; types 6
    /// and 7 both lead to the game detail view.
    /// </summary>
    private Dictionary<int, string> _DetailViewPair;
	public DetailViewCenterAction()
    {
        _DetailViewPair = new Dictionary<int, string>() {
			{ 1, "OpenOnlineMovieDetailView" },
            { 2, "OpenPanoramaPictureDetailView" },
            { 3, "OpenPanoramaRoamDetailView" },
            { 4, "OpenOnline360MovieDetailView" },
            { 5, "OpenLiveDetailView" },
            { 6, "OpenGameDetailView" },
            { 7, "OpenGameDetailView" },
            { 8, "OpenTopicDetailView" },
        };
    }

    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "DetailViewCenterProcess":
                {
                    // Checked before the item is read, so an offline request never reaches any
                    // detail view.
                    if (!PublicService.IsNetWorkReachable())
                    {
                        App.Notifier.SendNotification("OpenNetErrorViewAction");
                        return;
                    }
                    if (((object[])notification.Data)[0] is CommonListItemVO)
                    {
                        CommonListItemVO vo = ((object[])notification.Data)[0] as CommonListItemVO;
                        // int.Parse throws if type is null or not a whole number; for example "3"
                        // gives 3 and routes to OpenPanoramaRoamDetailView.
                        int type = int.Parse(vo.type);
                        if (_DetailViewPair.ContainsKey(type))
                        {
                            App.Notifier.SendNotification(_DetailViewPair[type], vo);
                        }
                        else if(type==15)
                        {
                            // Types 15 and 13 are not in the table, so each gets an OK-only popup
                            // with a fixed message and an empty button callback instead of a view.
                            App.UIMgr.ShowConfirmationOkCancel(string.Empty, "                 敬请期待  "
                                   , true, BasePopupView.PopupView_Type.OK, string.Empty, string.Empty, (BasePopupView.CALLBACK_BUTTON btn, object obj) =>
                                   {
                                   });
                        }
                        else if (type == 13)
                        {

                            App.UIMgr.ShowConfirmationOkCancel(string.Empty, "                 HTML5请到竖版浏览  "
                                   , true, BasePopupView.PopupView_Type.OK, string.Empty, string.Empty, (BasePopupView.CALLBACK_BUTTON btn, object obj) =>
                                   {
                                   });

                        }
                        else
                        {
                            // Any other type for a list item is only logged, and no view opens.
                            Debug.LogError("_DetailViewPair not exist type : " + vo.type);
                        }
                      
                    }
                    else if (((object[])notification.Data)[0] is CommonNavLeftData)
                    {
                        // Navigation items use the same table but have no popup cases, so 13 or 15
                        // arriving here are only logged.
                        CommonNavLeftData vo = ((object[])notification.Data)[0] as CommonNavLeftData;
                        int type = int.Parse(vo.type);
                        if (_DetailViewPair.ContainsKey(type))
                        {
                            App.Notifier.SendNotification(_DetailViewPair[type], vo);
                        }
                        else {
                            Debug.LogError("_DetailViewPair not exist type : " + vo.type);
                            
                        }
                    }
                } break;
        }
    }


    /// <summary>
    /// Subscribes this action to its single notification, so every case above depends on that name.
    /// </summary>
    public override List<string> ListNotificationString()
    {
        return new List<string>()
        {
            "DetailViewCenterProcess"
        };
    }
}
