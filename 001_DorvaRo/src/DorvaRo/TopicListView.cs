/*
 * Fills a header and a grid of ready-made list buttons with one page of topic items. Start
 * collects the BFButton children of the "List" child once, and their count is the page size for
 * both the item layout and the page count. SetContentSimple fills the header, and shows a
 * more-info button only when the description is long. SetContentList stores the page's items and
 * redraws them through ResetCurrentPageData and ResetView. On its first call after each enable,
 * SetContentList also posts the page count one frame later. OnDisable destroys the loaded header
 * texture and rearms that first-call flag.
 */
using System.Collections;
using System.Collections.Generic;
using Horizon;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.UI;

/*

	TopicListViewAction

	TopicListView

*/

namespace DorvaRo
{
    public class TopicListView : BaseView
    {
        private GameObject _List;

        private List<CommonListItemVO> _dataList;

        /// <summary>
        /// Header image that AddTexture returns in SetContentSimple; OnDisable destroys its
        /// texture.
        /// </summary>
        private RawImage rawBigImage;

        public TopicListView() { }

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(TopicListViewAction).Name);
        }

        private bool _isStart;
        private int _maxCount = 0;
        /// <summary>
        /// _isStart guards this, so the calls from both Set methods and from Unity gather the
        /// buttons only once. Children are taken in transform order, so button i shows item i, and
        /// children without a BFButton are skipped.
        /// </summary>
        public void Start()
        {
            if (_isStart)
            {
                return;
            }

            _List = GetChild("List");

            foreach (Transform child in _List.transform)
            {
                var childButton = child.GetComponent<BFButton>();
                if (childButton != null)
                {
                    _itemBtnList.Add(childButton);
                }
            }

            _isStart = true;
            // Divisor for the page count in SendPageNotifyCor.
            _maxCount = _itemBtnList.Count;
        }

        public void SetContentSimple(DetailTopicPageVO vo)
        {
            Start();

            SetLabel(gameObject, "TitleText", vo.data.title);
            SetLabel(gameObject, "DetailText", vo.data.desc, 66);

            rawBigImage = AddTexture("ShowImage", gameObject, vo.data.thumb_pic_url[0], null, false, false, false);

            GameObject moreInfoBtn = GetChild("MoreInfoBtn", gameObject);
            // The same 66 that is passed to SetLabel above is the threshold: a description of 66
            // characters or more shows MoreInfoBtn, whose click opens the description popup with
            // the title and the full text.
            if (vo.data.desc.Length < 66)
            {
                moreInfoBtn.SetActive(false);
            }
            else
            {
                moreInfoBtn.SetActive(true);
                SetBtnClickMethod("MoreInfoBtn", gameObject, () =>
                {
                    App.Notifier.SendNotification(CONSTANT.OpenOnlineDespDetailPopView, vo.data.title, vo.data.desc);
                });
            }
        }

        public void OnDisable()
        {
            // The texture is destroyed only when it is not the _basebar_bg placeholder, which is
            // then put back, so the shared placeholder itself is never destroyed.
            if (rawBigImage != null && rawBigImage.texture != null && rawBigImage.texture != _basebar_bg)
            {
                var old = rawBigImage.texture;
                GameObject.Destroy(old);
                rawBigImage.texture = _basebar_bg;
            }

            // Rearming this makes the next SetContentList post the page info again.
            _isFirstTime = true;
        }

        public void SetContentList(TopticListVO vo, int currentPage = 1)
        {
            Start();

            // Runs before the data check, so it happens even when the response is rejected.
            ClearTextureMemeory();

            _currentPage = currentPage;

            if (vo == null || vo.data == null || vo.data.list == null)
            {
                Debug.LogError("Data has some error!");
                return;
            }
            // total arrives as a string and only feeds the page count.
            _totalCount = int.Parse(vo.data.total);
            // A copy of the list, so later redraws use this page's items.
            _currentDataList = new List<CommonListItemVO>(vo.data.list);

            if (_isFirstTime)
            {
                // The coroutine reads _totalCount and _currentPage one frame later, so it uses the
                // values current at that moment.
                StartCoroutine(SendPageNotifyCor());
                _isFirstTime = false;
            }

            // A clamp with min 1 and max equal to the value gives max(1, page): 0 becomes 1, and 4
            // stays 4.
            ResetCurrentPageData(Mathf.Clamp(_currentPage, 1, _currentPage));
        }

        private List<CommonListItemVO> _currentDataList = new List<CommonListItemVO>();

        private int _currentPage = 1;
        private int _totalCount = 6;

        private List<BFButton> _itemBtnList = new List<BFButton>();

        /// <summary>
        /// -1 keeps the current page. The page number only feeds the page-info notification; the
        /// items shown come from _currentDataList.
        /// </summary>
        public void ResetCurrentPageData(int page = -1)
        {
            if (page != -1)
            {
                _currentPage = page;
            }

            ResetView();
        }

        private bool _isFirstTime = true;

        private void ResetView()
        {
            // Item i goes to button i, and items past the button count are dropped: with 8 items
            // and 6 buttons, items 0 to 5 are shown.
            for (int i = 0; i < _currentDataList.Count; i++)
            {
                if (i > _itemBtnList.Count - 1)
                {
                    continue;
                }
                if (!_itemBtnList[i].gameObject.activeInHierarchy)
                {
                    _itemBtnList[i].gameObject.SetActive(true);
                }
                var item = _itemBtnList[i];
                SetLabel(item.gameObject, "Text", _currentDataList[i].title, 7);
                AddTexture("ShowImage", item.gameObject, _currentDataList[i].pic_url);
                // Each item is also broadcast with its button as CheckButtonFunction.
                App.Notifier.SendNotification("CheckButtonFunction", item.gameObject, _currentDataList[i]);

                // Types 11 and 14 bind both the DetailBtn child and the whole item to
                // ListViewCenterProcess; any other type binds them to DetailViewCenterProcess.
                var type = int.Parse(_currentDataList[i].type);
                if (type == 11 || type == 14)
                {
                    SetBtnClickMethod("DetailBtn", item.gameObject, "ListViewCenterProcess", _currentDataList[i]);
                    SetBtnClickMethod(item.gameObject, "ListViewCenterProcess", _currentDataList[i]);
                }
                else
                {
                    SetBtnClickMethod("DetailBtn", item.gameObject, "DetailViewCenterProcess", _currentDataList[i]);
                    SetBtnClickMethod(item.gameObject, "DetailViewCenterProcess", _currentDataList[i]);
                }


            }

            // Buttons past the item count are hidden: 4 items on 6 buttons hide buttons 4 and 5.
            for (int i = _currentDataList.Count; i < _itemBtnList.Count; i++)
            {
                if (_itemBtnList[i].gameObject.activeInHierarchy)
                {
                    _itemBtnList[i].gameObject.SetActive(false);
                }
            }
        }

        public IEnumerator SendPageNotifyCor()
        {
            yield return 0;
            var view = new PageViewInfo();
            // Ceiling of total over page size: 13 items on 6 buttons give 2 + 1 = 3 pages, and 12
            // give 2 + 0 = 2.
            view.allPageCount = ((_totalCount % _maxCount) == 0 ? 0 : 1) + (_totalCount / _maxCount);
            view.clickPageNotify = CONSTANT.TopicListFlipOver;
            view.currentPage = _currentPage;
            App.Notifier.SendNotification(CONSTANT.InitPageViewInfo, view);
        }
    }
}
