/*
 * Turns left and right commands into navigation notifications. ToLeft and ToRight both go through
 * ToNext, which ignores any call that arrives within 0.4 seconds of the last accepted one. An
 * accepted call either moves the header tab or turns a page, depending on whether one of three
 * views is shown. OnEnable publishes the instance through the static Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace DorvaRo
{
    #region 筛选
    /// <summary>
    ///  摇页头部item左右点击
    /// </summary>
    public class HorizontalRockController : MonoBehaviour
    {

        List<String> _pageList = new List<String>();

        private float _tick = 0.4f;
        private float _tempTick;
        /// <summary>
        /// False while TickCor runs. ToNext drops every call until this returns to true.
        /// </summary>
        private bool _canGo = true;

        public static HorizontalRockController Instance;
        public void OnEnable()
        {
            _pageList.Add("RecommandView");
            _pageList.Add("HomeVideoView");
            _pageList.Add("HomeMarketView");
            _pageList.Add("HomeLocalView");
            Instance = this;
        }
        /// <summary>
        ///  左滑
        /// </summary>
        public void ToLeft()
        {
            ToNext(-1);
        }

        /// <summary>
        ///  右滑
        /// </summary>
        public void ToRight()
        {
            ToNext(1);
        }

        /// <summary>
        ///  控制翻页还是页头切换
        /// </summary>
        /// <param name="tag">-1是左滑,1是右滑</param>
        private void ToNext(int tag)
        {
            // The lockout starts before the direction is handled, so the accepted command itself
            // opens the 0.4 second window.
            if (_canGo)
            {
                StartCoroutine(TickCor());
            }
            else
            {
                return;
            }
            // Tabs switch only while one of the three checked views is showing. In every other
            // case, including when none is shown, the page view is paged instead.
            if (IsNotPage())
            {
                Debug.LogError("tag : " + tag);
                GoToNextView(tag);
            }
            else
            {
                GoToNextPage(tag);
            }
        }


        private bool IsNotPage()
        {
            if (App.UIMgr.IsViewShow("RecommandView") ||
                App.UIMgr.IsViewShow("HomeVideoView") ||
                App.UIMgr.IsViewShow("HomeLocalView"))
            {
                return true;
            }
            return false;
        }
        IEnumerator TickCor()
        {
            _canGo = false;
            // Adds frame time until it reaches _tick, which at 60 fps takes about 24 frames.
            while (_tick > _tempTick)
            {
                yield return 0;
                _tempTick += Time.deltaTime;
            }
            _tempTick = 0;
            _canGo = true;
        }
        /// <summary>
        ///  切换tab
        /// </summary>
        /// <param name="tag">-1是左滑,1是右滑</param>
        private void GoToNextView(int tag)
        {
            App.Notifier.SendNotification("ClickHeadNavByIndex", new object[] { tag });
        }

        /// <summary>
        ///  滑动tab下的页面
        /// </summary>
        /// <param name="tag">-1是左滑,1是右滑</param>
        private void GoToNextPage(int tag)
        {
            // Only -1 goes back a page, and any other value goes forward.
            if (tag == -1)
            {
                App.Notifier.SendNotification("PageViewToLastPage");
            }
            else
            {
                App.Notifier.SendNotification("PageViewToNextPage");
            }
        }
    }
    #endregion

}
