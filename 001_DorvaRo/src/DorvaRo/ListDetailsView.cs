/*
 * A paged grid of detail items built on the BFButton children as slots, one page per call.
 * SetItemContent stores the page, the total count and the content type. It shows the background
 * when the page is empty, schedules a page-info notification, and binds every slot through
 * ResetView. SendPageNotifyCor waits a frame, then publishes the page count and current page for a
 * pager that flips with "ListDetailsFlipOver". SetItemContentActive clears the grid back to an
 * empty page 1.
 */
#region using
using System;
using System.Collections;
using System.Collections.Generic;
using DorvaRo;
using Horizon;
using UnityEngine.UI;
using UnityEngine;
using Debug = UnityEngine.Debug;

#endregion

namespace DorvaRo
{
    public class ListDetailsView : BaseView
    {
        #region members
        private readonly List<BFButton> _contentItems = new List<BFButton>();
        private List<CommonListItemVO> _currentDataList = new List<CommonListItemVO>();
        private List<CommonListItemVO> _dataList;
        private int _currentPage = 1;
        /// <summary>
        /// Set again by OnDisable, so the first fill after each enable republishes page info.
        /// </summary>
        private bool _isFirstTime = true;
        /// <summary>
        /// Page size, equal to the slot count found in Start.
        /// </summary>
        private int _maxCount;
        private GlobalContentype _globalContentype;
        private int _totalDataCount;
        private bool _isStart;
        [SerializeField]
        private GameObject _bgObj;
        #endregion
        #region methods
        
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(ListDetailsViewAction).Name);
        }

        public void Start()
        {
          if (_isStart)
            return;
          _isStart = true;
          // Leaves the slot list alone if it was filled before.
          if (_contentItems.Count > 0 )
          {
            return;
          }
            foreach (var item in transform)
            {
                var btn = ((Transform)item).GetComponent<BFButton>();
                if (btn == null)
                {
                    continue;
                }
                _contentItems.Add(btn);
            }
            _maxCount = _contentItems.Count;
        }

        public void OnDisable()
        {
          _isFirstTime = true;
        }

        public void SetItemContent(CommonListItemVO[] datas, int pageNum, int totalItemCount, GlobalContentype type)
        {
          Start();
          ClearTextureMemeory();

          if (datas.Length == 0)
          {
            SetBg(true);
          }
          else
          {
            SetBg(false);
          }
            // Clears the old list before it is replaced by a copy of the new page.
            _currentDataList.Clear();
            _totalDataCount = totalItemCount;
            _currentDataList = new List<CommonListItemVO>(datas);
            _globalContentype = type;
            // Page info is republished on the first fill after enable or on page 1; other pages
            // only rebind slots.
            if (_isFirstTime || pageNum == 1)
            {
              StartCoroutine(SendPageNotifyCor());
            }

            _isFirstTime = false;

            ResetCurrentPageData(pageNum);
        }

        public void ResetCurrentPageData(int page = -1)
        {
            // The default -1 keeps the current page number.
            if (page != -1)
            {
                _currentPage = page;
            }
            ResetView();
        }

        private void ResetView()
        {
          for (var i = 0; i < _currentDataList.Count; i++)
          {
            // Items beyond the slot count are logged and skipped.
            if (i >= _maxCount)
            {
              Debug.LogError("_currentDataList.Count one page count more than length : " + i + ", max = " + _maxCount);
              break;
            }
            if(!_contentItems[i].gameObject.activeInHierarchy)
            {
              _contentItems[i].gameObject.SetActive(true);
            }
            var itemData = _currentDataList[i];
            var btn = _contentItems[i];
            //排行榜数字计数
            if (_globalContentype == GlobalContentype.Bangdan)
            {
              if (_currentPage == 1)
              {
                btn.gameObject.SetActiveRecursive("RankImage", true);
              }
              else
              {
                btn.gameObject.SetActiveRecursive("RankImage", false);
              }
            }
            else
            {
              btn.gameObject.SetActiveRecursive("RankImage", false);
            }
            btn.Data = itemData;
            //bind event
            App.Notifier.SendNotification("CheckButtonFunction", btn.gameObject,
                itemData);
            // type must parse as an int. Types 11 and 14 route both the slot and its "DetailBtn"
            // child to the list handler; all other types go to the detail handler.
            int type = Int32.Parse(itemData.type);
            if (type == 11 || type == 14)
            {
              SetBtnClickMethod(btn.gameObject, "ListViewCenterProcess", _currentDataList[i]);
              SetBtnClickMethod("DetailBtn", btn.gameObject, "ListViewCenterProcess", _currentDataList[i]);
            }
            else
            {
              SetBtnClickMethod(btn.gameObject, "DetailViewCenterProcess", _currentDataList[i]);
              SetBtnClickMethod("DetailBtn", btn.gameObject, "DetailViewCenterProcess", _currentDataList[i]);
            }

            SetLabel(_contentItems[i].gameObject, "ListText", itemData.title);
            AddTexture("ShowImage", btn.gameObject, itemData.pic_url);
          }
          // Hides slots past the current page's item count.
          for (var i = _currentDataList.Count; i < _maxCount ;i++)
          {
            if (_contentItems[i].gameObject.activeInHierarchy)
            {
              _contentItems[i].gameObject.SetActive(false);
            }
          }
        }

        public IEnumerator SendPageNotifyCor()
        {
          // Waits one frame, so the counts and page read below are the values set by the call that
          // started it.
          yield return 0;
          PageViewInfo pageViewInfo = new PageViewInfo();
          // Rounds up: 25 items with 10 slots gives 2 + 1 = 3 pages, and 20 items gives 2. This
          // needs at least one slot, or the modulo throws.
          pageViewInfo.allPageCount = (_totalDataCount % _maxCount == 0 ? 0 : 1) + _totalDataCount / _maxCount;
          pageViewInfo.clickPageNotify = "ListDetailsFlipOver";
          pageViewInfo.currentPage = _currentPage;
          App.Notifier.SendNotification("InitPageViewInfo", pageViewInfo);
        }

        public void SetItemContentActive()
        {
          for (int i = 0; i < _contentItems.Count; i++)
          {
            if (_contentItems[i].gameObject.activeInHierarchy)
            {
              _contentItems[i].gameObject.SetActive(false);
            }
          }
          // Resets the page before the coroutine runs, so the pager gets page 1 with the stored
          // total.
          _currentPage = 1;
          _currentDataList.Clear();
          StartCoroutine(SendPageNotifyCor());
          SetBg(true);
        }

        public void SetBg(bool isShow)
        {
          // _bgObj is a serialized field and must be assigned on the object.
          _bgObj.SetActive(isShow);
        }

        #endregion
    }
}
