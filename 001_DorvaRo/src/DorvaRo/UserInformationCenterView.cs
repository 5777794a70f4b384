/*
 * Shows the user's viewing history as pages of up to maxItemCount panels. Opening the view
 * subscribes to the Android history callback and requests the current page. The callback fills
 * historyList, shows the empty-state background if nothing came back, and starts ResetView. A
 * frame later ResetView fills the panels; after another frame it sends "InitPageViewInfo" so a
 * pager can show page counts. The pager's "UserPage" click comes back through the view action to
 * ReadByPage, closing the loop.
 */
using System.Collections;
using System.Collections.Generic;
using DorvaRo;
using CurvedUI;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class UserInformationCenterView : BaseView
    {
        public GameObject bgObject;
        public int maxItemCount = 9;
        private int _currentPage = 1;
        /// <summary>
        /// Must hold at least maxItemCount panels, since ResetItems indexes every slot up to that
        /// count.
        /// </summary>
        public List<BFSelectablePanel> items = new List<BFSelectablePanel>();
        public List<HistoryData> historyList = new List<HistoryData>();
        private List<HistoryData> _currentPageList = new List<HistoryData>();
        private List<RectTransform> _itemsRect = new List<RectTransform>();
        private List<BFDownloadProgressImage> _progressImages = new List<BFDownloadProgressImage>();
        public override void OnClose()
        {
            base.OnClose();
            // Pairs with the += in OnOpen, so a closed view gets no more history results and
            // reopening doesn't add the handler twice.
            AndroidCallback.Instance.HistoryCallback -= HistoryCallback;
        }

        private void HistoryCallback(HistoryDataList historyDataList)
        {

            historyList.Clear();
            DebugHelper.Log("HistoryCallback");
            // Only a status of 1 with at least one record counts as data. Any other reply leaves
            // historyList empty and shows bgObject.
            if (historyDataList.status == 1 && historyDataList.data != null && historyDataList.data.Length > 0)
            {
                bgObject.SetActive(false);
                for (int i = 0; i < historyDataList.data.Length; i++)
                {
                    HistoryData data = historyDataList.data[i];
                    historyList.Add(data);

                }

            }
            else
            {
                bgObject.SetActive(true);
            }

            this.StartCoroutine(ResetView(_currentPage, historyDataList.total));
        }

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(UserInformationCenterViewAction).Name);
        }

        public override void OnOpen()
        {
            base.OnOpen();
            AndroidCallback.Instance.HistoryCallback += HistoryCallback;
            ReadByPage(_currentPage, maxItemCount);
        }

        public void SetPageData(int page = -1, int total = 0)
        {
            if (page != -1)
            {
                _currentPage = page;
            }
            _currentPageList.Clear();
            // historyList holds only the current page's records, so items are taken from its
            // start. The count is a full page unless this is the last page. E.g. maxItemCount 9,
            // page 3, total 20: 27 >= 20 gives 20 - 18 = 2 items, while page 1 of 20 gives 9.
            int _itemsCount = maxItemCount * _currentPage >= total ? total - maxItemCount * (_currentPage - 1) : maxItemCount;
            for (int i = 0; i < _itemsCount; i++)
            {
                _currentPageList.Add(historyList[i]);
            }
            ResetItems();
        }

        public void ReadByPage(int page = 0, int total = 0)
        {
            _currentPage = page;
            // Without a network, no request is made; an error view opens and the pager is hidden.
            // Otherwise maxItemCount records of the page are requested, and the results arrive
            // through HistoryCallback.
            if (!Services.PublicService.IsNetWorkReachable())
            {
                App.Notifier.SendNotification("OpenNetErrorViewAction");
                App.Notifier.SendNotification("HidePageView");
            }
            else
                Services.HistoryService.ReadHistoryByPage(page, maxItemCount);
        }

        public void ResetPage()
        {
            _currentPage = 1;
        }

        void ResetItems()
        {
            // Slots past the page's record count are hidden. Every slot's curved-UI mesh is marked
            // dirty so the change is redrawn.
            for (int i = 0; i < maxItemCount; i++)
            {
                BFSelectablePanel item = items[i];
                if (i < _currentPageList.Count)
                {
                    if (!item.gameObject.activeInHierarchy)
                    {
                        item.gameObject.SetActive(true);
                    }

                    var itemChange = items[i];
                    // Shows the panel's first child item, which gets the click handler.
                    itemChange.items[0].gameObject.SetActive(true);

                    // Assigned with =, so a redraw replaces the handler from the previous page
                    // instead of stacking another.
                    itemChange.items[0].onClick = () =>
                    {
                        // The slot index found at click time selects the record, and that entry is
                        // overwritten with a fresh online lookup by videoId. A null result is
                        // stored and the click stops there.
                        var indexItem = items.IndexOf(itemChange);
                        Debug.LogError("indexItem" + indexItem);
                        _currentPageList[indexItem] =
                            Services.HistoryService.ReadOnlineHistoryById(_currentPageList[indexItem].videoId);
                        if (_currentPageList[indexItem] == null)
                        {
                            return;
                        }
                        // A type of 0 does nothing. Otherwise resType 1 opens the normal player
                        // and any other value opens the panorama player, each after its detail
                        // page info has loaded.
                        if (_currentPageList[indexItem].type != 0)
                        {
                            DebugHelper.Log("videoType = " + _currentPageList[indexItem].videoType + "videoTitle = " + _currentPageList[indexItem].videoTitle);
                            var param1 = new VideoViewparam();
                            param1.SetReportData(_currentPageList[indexItem].detailUrl, "detail", 0);
                            if (_currentPageList[indexItem].resType == 1)
                            {
                                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().
                                 GetDetailMoviePageInfo(_currentPageList[indexItem].detailUrl, detailVo =>
                                 {

                                     App.Notifier.SendNotification("OpenVideoPlayView",
                                         detailVo);
                                 }, param1);
                            }
                            else
                            {
                                App.ProxyMgr.GetProxy<CommonDetailViewProxy>().
                                 GetPanoramaDetailMoviePageInfo(_currentPageList[indexItem].detailUrl, detailVo =>
                                 {

                                     App.Notifier.SendNotification("OpenPanoramaVideoPlayView",
                                         detailVo);
                                 }, param1);
                            }

                        }

                    };
                    SetLabel(item.gameObject, "Text", _currentPageList[i].videoTitle);
                    DebugHelper.Log("_currentPageList[i].videoImg" + _currentPageList[i].videoImg);
                    if (!string.IsNullOrEmpty(_currentPageList[i].videoImg))
                        AddTexture("image", item.gameObject,
                            _currentPageList[i].videoImg);

                }
                else
                {
                    if (item.gameObject.activeInHierarchy)
                    {
                        item.gameObject.SetActive(false);
                    }
                }
                item.GetComponent<CurvedUIVertexEffect>().SetDirty();
            }
        }

        public IEnumerator ResetView(int page, int total)
        {
            // Waits one frame before touching the panels.
            yield return 0;
            // Rects and progress images are cached on the first run only, one of each per panel,
            // in panel order.
            if (_itemsRect.Count == 0)
                for (int i = 0; i < items.Count; i++)
                {
                    RectTransform rect = items[i].GetComponent<RectTransform>();
                    _itemsRect.Add(rect);
                    _progressImages.Add(items[i].GetComponentInChildren<BFDownloadProgressImage>());
                }
            SetPageData(page, total);
            this.StartCoroutine(SendPageNotify(total));

        }

        public IEnumerator SendPageNotify(int total)
        {
            yield return 0;
            var info = new PageViewInfo();
            // Rounds up: a total of 20 with 9 per page gives 2 + 1 = 3 pages, 18 gives 2, and 0
            // gives 0.
            info.allPageCount = ((total % maxItemCount) == 0 ? 0 : 1) + total / maxItemCount;
            // Clicking a page in the pager sends "UserPage", which the view action turns into
            // ReadByPage.
            info.clickPageNotify = "UserPage";
            info.currentPage = _currentPage;
            info.totalData = total;
            App.Notifier.SendNotification("InitPageViewInfo", info, null);
        }
    }
}
