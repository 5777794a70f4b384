/*
 * Draws a paging bar that shows page number buttons in groups of at most seven. Previous and next
 * buttons step one page and cross into the adjacent group at its edges. A position is kept as a
 * 0-based group index plus a 1-based position inside the group, so the absolute page is group * 7
 * + position. Clicking a page sends the info's clickPageNotify with the absolute page and the
 * total data count. Several selections wait a few frames in coroutines first, and a page count of
 * one or less hides the bar.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// Input for InitPageView: total pages, the 1-based page to select, the notification name sent
    /// on click and a total that is passed along with it.
    /// </summary>
    public class PageViewInfo
    {
        public int allPageCount;
        public int currentPage;
        public string clickPageNotify;
        public int totalData;
    }
    public class PageNavigationView : BaseView
    {
        private const int maxPageNumber = 7;

        public BFButton item;
        public RectTransform pageNumberBtnListTransform;
        public RectTransform currentTransform;
        public BFButton toLastBtn;
        public BFButton toNextBtn;

        private HorizontalLayoutGroup _pageNumberBtnListLayoutGroup;
        private HorizontalLayoutGroup _currentLayoutGroup;

        private List<int> _pageNumberList = new List<int>();
        private List<BFButton> _btnList = new List<BFButton>();
        private PageViewInfo _info;
        /// <summary>
        /// _currentPage is the 1-based position in the current group, with 0 meaning none selected;
        /// _totalPageCurrentList is the button count of the group; _currentPageListIndex is the
        /// 0-based group.
        /// </summary>
        private int _currentPage;
        private int _totalPageCurrentList;
        private int _currentPageListIndex;

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(PageNavigationViewAction).Name);
        }

        public void InitPageView(PageViewInfo info)
        {

            _info = info;
            if (info.allPageCount <= 1)
            {
                Clear();
                return;
            }
            // Splits the absolute page into group and position. Page 14 gives group 1, position 7,
            // because a multiple of seven stays at the end of the earlier group. Page 15 gives
            // group 2, position 1.
            _currentPageListIndex = (info.currentPage % maxPageNumber == 0 ? -1 : 0) + info.currentPage / maxPageNumber;
            ResetPageList();
            // Must come after ResetPageList, which sets _currentPage back to 0.
            _currentPage = info.currentPage % maxPageNumber == 0 ? maxPageNumber : info.currentPage % maxPageNumber;
            // The selection is applied one frame later, after the new buttons exist.
            StartCoroutine(SetCurrentBtnSelectableCor());
            toLastBtn.onClick = ToLastBtnClick;
            toNextBtn.onClick = ToNextBtnClick;
            SetNextBtnState();
            SetLastBtnState();
        }

        private IEnumerator SetCurrentBtnSelectableCor()
        {
            yield return 0;
            if (_currentPage > 0)
            {
                _btnList[_currentPage-1].SetSelectable();
            }
        }

        public void ToLastBtnClick()
        {
            // Already on page 1 of group 0, so there is nothing earlier to go to.
            if (_currentPageListIndex == 0 && _currentPage == 1)
            {
                return;
            }

            if (_currentPage > 1)
            {
                StartCoroutine(ClickLastBtnCor(_currentPage - 1));
            }
            else if (_currentPage == 1 && _currentPageListIndex > 0)
            {
                _currentPageListIndex--;
                ResetPageList();
                StartCoroutine(ClickLastBtnCor(maxPageNumber));
            }

        }

        public void ToNextBtnClick()
        {
            // Counts the pages after the current one: with 20 pages at group 2, position 6, 20 -
            // 14 - 6 = 0, so next does nothing.
            if (_info.allPageCount - _currentPageListIndex * maxPageNumber - _currentPage <= 0)
            {
                return;
            }

            if (_currentPage < _totalPageCurrentList)
            {
                StartCoroutine(ClickNextBtnCor(_currentPage + 1));
            }
            else
            {
                // On the last button of a group, it moves to the next group and selects its first
                // button.
                _currentPageListIndex++;
                ResetPageList();
                StartCoroutine(ClickNextBtnCor(1));
            }
        }

        private void ResetPageList()
        {
            int total = _info.allPageCount - _currentPageListIndex * maxPageNumber;
            // All pages are shown when there are fewer than seven; otherwise the remainder is
            // capped at seven, so 20 pages make groups of 7, 7 and 6.
            int count = _info.allPageCount < maxPageNumber ? _info.allPageCount : total > maxPageNumber ? maxPageNumber : total;

            Clear();
            _totalPageCurrentList = count;
            for (int i = 0; i < count; i++)
            {
                _pageNumberList.Add(i);
                BFButton btn = Instantiate(item);
                _btnList.Add(btn);
                _btnList[i].gameObject.SetActive(true);
                // The index is looked up at click time and passed as a 1-based position.
                btn.onClick = () =>
                {
                    int index = _btnList.IndexOf(btn);
                    ClickPageBtn(index + 1);
                };
                // Labels show absolute pages: button 2 of group 1 reads 9.
                SetLabel(btn.gameObject, "numberText", (i + 1 + _currentPageListIndex * maxPageNumber).ToString(), -1);
                RectTransform rtf = _btnList[i].GetComponent<RectTransform>();
                rtf.SetParent(pageNumberBtnListTransform, false);
            }

            // Each button is 72 wide with 10 between buttons, so seven buttons need 7 * 72 + 60 =
            // 564; the outer frame adds 254 to that.
            pageNumberBtnListTransform.sizeDelta = new Vector2(count * 72 + 10 * (count - 1), pageNumberBtnListTransform.sizeDelta.y);
            currentTransform.sizeDelta = new Vector2(pageNumberBtnListTransform.rect.width + 254, currentTransform.sizeDelta.y);
            if (_pageNumberBtnListLayoutGroup == null)
            {
                _pageNumberBtnListLayoutGroup = pageNumberBtnListTransform.GetComponent<HorizontalLayoutGroup>();
                _currentLayoutGroup = currentTransform.GetComponent<HorizontalLayoutGroup>();
            }
            // Selection is cleared; callers choose the position afterwards.
            _currentPage = 0;
            StartCoroutine(DisableLayoutGroup());
        }

        private void ClickPageBtn(int index)
        {
            // Clicking the already selected page sends nothing.
            if (_currentPage == index)
                return;

            if (_currentPage > 0)
            {
                _btnList[_currentPage - 1].SetNormal();
            }
            _currentPage = index;
            _btnList[_currentPage - 1].SetSelectable();
            // Sends the absolute page: position 3 in group 1 sends 10.
            App.Notifier.SendNotification(_info.clickPageNotify, index + _currentPageListIndex * maxPageNumber, _info.totalData);

            SetNextBtnState();
            SetLastBtnState();
        }

        /// <summary>
        /// Shows the parts that Clear hid and re-enables the inner layout group, then enables the
        /// outer one a frame later.
        /// </summary>
        private IEnumerator DisableLayoutGroup()
        {
            toLastBtn.gameObject.SetActive(true);
            toNextBtn.gameObject.SetActive(true);
            pageNumberBtnListTransform.gameObject.SetActive(true);
            if (!_pageNumberBtnListLayoutGroup.enabled)
            {
                _pageNumberBtnListLayoutGroup.enabled = true;
            }
            yield return 0;
            if (!_currentLayoutGroup.enabled)
            {
                _currentLayoutGroup.enabled = true;
            }
        }

        private IEnumerator ClickLastBtnCor(int index)
        {
            // Waits three frames before selecting, then refreshes the previous button and resets
            // the next button to normal.
            yield return 0;
            yield return 0;
            yield return 0;
            ClickPageBtn(index);
            SetLastBtnState();
            toNextBtn.SetNormal();
        }

        private void SetLastBtnState()
        {
            // Previous is disabled only on the very first page; when disabled, its own image and
            // its ContentImage child's image are hidden too.
            if (_currentPageListIndex == 0 && _currentPage == 1)
            {
                toLastBtn.SetDisable();
                toLastBtn.GetComponent<BFImage>().enabled = false;
                toLastBtn.transform.FindChild("ContentImage").GetComponent<BFImage>().enabled = false;
            }
            else
            {
                toLastBtn.SetNormal();
                toLastBtn.GetComponent<BFImage>().enabled = true;
                toLastBtn.transform.FindChild("ContentImage").GetComponent<BFImage>().enabled = true;
            }
        }


        private IEnumerator ClickNextBtnCor(int index)
        {
            yield return 0;
            yield return 0;
            yield return 0;
            ClickPageBtn(index);
            SetNextBtnState();
            toLastBtn.SetNormal();
        }

        private void SetNextBtnState()
        {
            if (_info.allPageCount - _currentPageListIndex * maxPageNumber - _currentPage <= 0)
            {
                toNextBtn.SetDisable();
                toNextBtn.GetComponent<BFImage>().enabled = false;
                toNextBtn.transform.FindChild("ContentImage").GetComponent<BFImage>().enabled = false;
            }
            else
            {
                toNextBtn.SetNormal();
                toNextBtn.GetComponent<BFImage>().enabled = true;
                toNextBtn.transform.FindChild("ContentImage").GetComponent<BFImage>().enabled = true;
            }
        }

        /// <summary>
        /// Hides the bar and destroys every page button, but leaves the group index and position as
        /// they are.
        /// </summary>
        private void Clear()
        {
            toLastBtn.gameObject.SetActive(false);
            toNextBtn.gameObject.SetActive(false);
            pageNumberBtnListTransform.gameObject.SetActive(false);

            _pageNumberList.Clear();
            for (int i = _btnList.Count - 1; i >= 0; i--)
            {
                Destroy(_btnList[i].gameObject);
            }
            _btnList.Clear();
        }
    }
}
