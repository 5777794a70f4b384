/*
 * Notification handler that opens PicturePlayView and starts playback. It acts only on the
 * "PicturePlayView" notification. Its Data is an object array whose first element is itself an
 * array: [0] names the mode, [1] holds the page data and, for roaming, [2] holds the root path.
 * Normal mode switches to the single-image object and plays the URL at the parsed heading, while
 * roaming mode switches to the tour object and starts it; either way the back button is shown.
 * ListNotificationString returns three names, but the other two fall to the default case.
 */
using System.Collections.Generic;
using UnityEngine;

//定义一个ID类型，以后方便修改与扩展
using ActionID = System.String;

/// <ActionTemplete>通知行为模板</ActionTemplete>
public class PicturePlayViewAction : BaseViewAction
{
    PicturePlayView _view;
    public override void HandleNotification(NotificationData notification)
    {
        switch (notification.Name)
        {
            case "PicturePlayView":
                ViewInfo vInfo = App.UIMgr.OpenView("PicturePlayView", null, false, false);
                // Cached from ViewComponent on first use.
                if (_view == null)
                    _view = (PicturePlayView)ViewComponent;
                // e.g. Data = { { "PicturePlayView_Normal", pageData } }.
                object[] payload = (object[])((object[])notification.Data)[0];
                if (payload[0].ToString() == "PicturePlayView_Normal")
                {
                    DebugHelper.Log("--------------------------------1-----"+payload[0].ToString());
                    PanoramaPictureDetailPageData ppdpData = (PanoramaPictureDetailPageData)payload[1];
                    _view.PicturePlayView_Roaming.SetActive(false);
                    _view.PicturePlayView_Normal.SetActive(true);
                    PicturePlayBtn.Instance.OpenBtn(PicturePlayBtn.BtnType._backButton);
                    DebugHelper.Log("ppdpData.download_url==" + ppdpData.download_url);
                    DebugHelper.Log("ppdpData.pov_heading" + ppdpData.pov_heading);
                    // float.Parse uses the current culture and throws on an empty or non-numeric
                    // heading.
                    _view.NormalPlay(ppdpData.download_url, float.Parse(ppdpData.pov_heading));
                }
                if (payload[0].ToString() == "PicturePlayView_Roaming")
                {
                    DebugHelper.Log("--------------------2-----------------" + payload[0].ToString());
                    PanoramaRoamDetailPageData roamData = (PanoramaRoamDetailPageData)payload[1];
                    _view.PicturePlayView_Roaming.SetActive(true);
                    DebugHelper.Log("download_url=" + roamData.download_url);
                    DebugHelper.Log("RootPath=" + payload[2].ToString());
                    _view.PicturePlayView_Normal.SetActive(false);
                    _view.RoamingPlay(roamData.download_url, payload[2].ToString());
                    PicturePlayBtn.Instance.OpenBtn(PicturePlayBtn.BtnType._backButton);
                }
                if (vInfo != null)
                    vInfo.SetHorizonalVersionData(0, 0, string.Empty, string.Empty, string.Empty,null);
                break;
            default:
                break;
        }
    }

    public override List<ActionID> ListNotificationString()
    {
        return new List<string> { "PicturePlayView", "PicturePlayView_Normal", "PicturePlayView_Roaming" };
    }
}
