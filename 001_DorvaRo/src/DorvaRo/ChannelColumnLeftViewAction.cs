/*
 * Passes left-nav data from a proxy response to ChannelColumnLeftView and decides which entry to
 * highlight.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace DorvaRo
{
    public class ChannelColumnLeftViewAction : BaseViewAction
    {
        private ChannelColumnLeftView _view;

        public ChannelColumnLeftViewAction()
        {
        }

        public override void HandleNotification(NotificationData notification)
        {
            // The view reference is refreshed from ViewComponent on each notification whenever a
            // view is bound.
            if (ViewComponent != null)
            {
                _view = (ChannelColumnLeftView)ViewComponent;
            }
            switch (notification.Name)
            {
                case "CallChannelColumnLeftProxyBack":
                    CommonNavItemVO vo = (CommonNavItemVO)((object[])notification.Data)[0];
                    // Stays null when the response or its data is missing, which makes the view
                    // hide all its buttons.
                    CommonNavLeftData[] datas = null;
                    if (vo != null && vo.data != null)
                    {
                        datas = vo.data.left_nav;
                    }
                    // Highlight precedence: the default -1000 selects the first entry, a non-empty
                    // second payload element overrides it, and a left highlight id other than "0"
                    // overrides both.
                    string currentSelectNavId = "-1000";
                    if(((object[])notification.Data).Length > 1)
                    {
                        string temp = (string)((object[])notification.Data)[1];
                        if (!string.IsNullOrEmpty(temp))
                        {
                            currentSelectNavId = temp;
                        }
                    }
                    if (vo != null && vo.data != null && vo.data.left_high_light != null)
                    {
                        if(vo.data.left_high_light.id != "0")
                        {
                            currentSelectNavId = vo.data.left_high_light.id.ToString();
                        }

                        // A top highlight is forwarded to the head nav only when a left highlight
                        // object is also present.
                        if (vo.data.top_high_light != null)
                        {
                            // 点击游戏等等一类返回所属头部的高亮id
                            App.Notifier.SendNotification("SetHeadNavSelectNavID", vo.data.top_high_light.id);
                        }
                    }
                    _view.SetItemContent(datas, currentSelectNavId);
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>()
            { "CallChannelColumnLeftProxyBack" };
        }
    }
}
