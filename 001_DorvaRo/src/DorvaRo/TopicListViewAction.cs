/*
 * Drives the topic list view through a chain of notifications. Opening the view forwards the
 * payload to SetTopicDetailViewData, which binds the request to the top view and fetches the topic
 * page. Its callback fills in the header and sends SetTopicListData, which fetches one page of six
 * list items and keeps the list URL. TopicListFlipOver then fetches other pages from that stored
 * URL.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace DorvaRo
{
    public class TopicListViewAction : BaseViewAction
    {
        /// <summary>
        /// Only OpenTopicDetailView sets this, so the other notifications expect that one to have
        /// run first.
        /// </summary>
        private TopicListView _view;
        /// <summary>
        /// List URL from the latest SetTopicListData, reused by TopicListFlipOver.
        /// </summary>
        private string _dataListUrl;

        public TopicListViewAction() { }

        public override void HandleNotification(NotificationData notification)
        {
            switch (notification.Name)
            {
                case "OpenTopicDetailView":
                    App.UIMgr.OpenView("TopicListView");
                    if (_view == null)
                    {
                        _view = (TopicListView)ViewComponent;
                    }
                    App.Notifier.SendNotification("SetTopicDetailViewData", (object[])notification.Data);
                    break;
                case "SetTopicDetailViewData":
                    // If the first payload element is neither left-nav nor list-item data, the URL
                    // stays empty, the page stays 1 and nothing is bound.
                    string topicUrl = string.Empty;
                    ViewInfo viewInfo = App.UIMgr.GetTopStackView();
                    int currentPage = 1;
                    if (((object[])notification.Data)[0] is CommonNavLeftData)
                    {
                        CommonNavLeftData navData = (CommonNavLeftData)((object[])notification.Data)[0];
                        topicUrl = navData.url.contents;
                        viewInfo.SetBindRequestData(navData.type, navData.subtype, topicUrl);
                    }
                    else if (((object[])notification.Data)[0] is CommonListItemVO)
                    {
                        CommonListItemVO itemData = (CommonListItemVO)((object[])notification.Data)[0];
                        topicUrl = itemData.url.contents;
                        currentPage = itemData.clientCurrentPage;
                        viewInfo.SetBindRequestData(itemData.type, itemData.subtype, topicUrl);
                    }

                    // viewInfo is captured before the request, so the callback can tell whether
                    // another view has become top in the meantime.
                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailTopicPageInfo(topicUrl, (DetailTopicPageVO detailVo) =>
                    {
                        ViewInfo viTp = App.UIMgr.GetTopStackView();
                        // Landscape data is bound only if the same view is still on top. The
                        // content and list are set whenever the response carries data.
                        if (viewInfo.viewId == viTp.viewId)
                        {
                            if (detailVo.data != null && detailVo.data.landscape_url != null)
                            {
                                viewInfo.SetHorizonalVersionData(int.Parse(detailVo.data.type), -1, detailVo.data.landscape_url.contents);
                            }
                            else
                            {
                                Debug.LogError("url = " + topicUrl + ", vo.data == null || vo.data.landscape_url == null ");
                            }
                        }
                        if (detailVo.data == null)
                        {
                            return;
                        }
                        _view.SetContentSimple(detailVo);
                        App.Notifier.SendNotification("SetTopicListData", detailVo, currentPage);
                    });
                    break;
                case "SetTopicListData":
                    DetailTopicPageVO detailVoInfo = (DetailTopicPageVO)((object[])notification.Data)[0];
                    // The page defaults to 1 when absent, and values of 0 or less are raised to 1.
                    int index = 1;
                    if (((object[])notification.Data).Length > 1)
                    {
                        index = (int)((object[])notification.Data)[1];
                    }
                    if (index <= 0)
                    {
                        index = 1;
                    }
                    _dataListUrl = detailVoInfo.data.list_url;
                    // Each page holds six items and the request offset starts at 0, so page 3 asks
                    // for items starting at 12.
                    int startIndex = (index - 1) * 6;
                    ViewInfo viewInfoE = App.UIMgr.GetTopStackView();
                    // The page index is stored on the top view before the request goes out.
                    viewInfoE.SetCurrentPageIndex(index);

                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailTopicListInfo(detailVoInfo.data.list_url, startIndex, 6, (TopticListVO detailVo) =>
                    {
                        _view.SetContentList(detailVo, index);
                    });
                    break;
                case "TopicListFlipOver":
                    int pageNum = (int)((object[])notification.Data)[0]; // 第几页，滑动菜单的boss页码是从1开始。
                    int startIndex1 = (pageNum - 1) * 6; // 新接口参数为0 开始
                    ViewInfo viewInfoC = App.UIMgr.GetTopStackView();
                    viewInfoC.SetCurrentPageIndex(pageNum);
                    // Needs SetTopicListData to have run first, because the list URL comes from
                    // it.
                    App.ProxyMgr.GetProxy<CommonDetailViewProxy>().GetDetailTopicListInfo(_dataListUrl, startIndex1, 6, (TopticListVO detailVo) =>
                        {
                            _view.SetContentList(detailVo, pageNum);
                        });
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>()
            {
                "OpenTopicDetailView", "SetTopicListData", "SetTopicDetailViewData", "TopicListFlipOver",
            };
        }
    }
}
