/*
 * Routes paging notifications to the PageNavigationView. Init activates the view if needed and
 * passes it the PageViewInfo from the first data element, and hide deactivates it. Next and
 * previous press the arrow buttons only while the view is active in the hierarchy. The view is
 * taken from ViewComponent on first use and cached, and notifications are ignored until it is
 * available.
 */
using System.Collections.Generic;

namespace DorvaRo
{
    public class PageNavigationViewAction : BaseViewAction
    {
        PageNavigationView _view;

        public PageNavigationViewAction()
            : base()
        {
        }

        public override void HandleNotification(NotificationData notification)
        {
            // Cached once; a later change to ViewComponent is not picked up.
            if (_view == null)
            {
                _view = (PageNavigationView)ViewComponent;
            }
            if (_view == null)
                return;

            switch (notification.Name)
            {
                case NotifyConstant.InitPageViewInfo:
                    if (!_view.gameObject.activeInHierarchy)
                    {
                        _view.gameObject.SetActive(true);
                    }
                    _view.InitPageView((PageViewInfo)((object[])notification.Data)[0]);
                    break;
                case NotifyConstant.HidePageView:
                    _view.gameObject.SetActive(false);
                    break;
                // Ignored while inactive, so the arrows never change pages on a hidden bar.
                case NotifyConstant.PageViewToNextPage:
                    if (_view.gameObject.activeInHierarchy)
                    {
                        _view.ToNextBtnClick();
                    }
                    break;
                case NotifyConstant.PageViewToLastPage:
                    if (_view.gameObject.activeInHierarchy)
                    {
                        _view.ToLastBtnClick();
                    }
                    break;
                default:
                    break;
            }
        }

        public override List<string> ListNotificationString()
        {
            return new List<string>()
            {
                NotifyConstant.InitPageViewInfo,
                NotifyConstant.HidePageView,
                NotifyConstant.PageViewToNextPage,
                NotifyConstant.PageViewToLastPage
            };
        }
    }
}
