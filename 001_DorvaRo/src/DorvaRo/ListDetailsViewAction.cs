/*
 * Handles notifications for the list details view by fetching one page of nine list items through
 * CommonListProxy. It re-sends each result as SetMainListDetailsViewData, which this same action
 * handles by filling the view. The start notification records the data URL, the content type and
 * the id of the view on top of the UI stack. Page flips reuse those fields, so a start must come
 * before any flip. Each fetch callback checks that the top view is still the recorded one and only
 * logs otherwise, so a late response never fills a different view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class ListDetailsViewAction : BaseViewAction
    {
        /// <summary>
        /// _view is re-read from ViewComponent on each notification when one is present; _dataUrl,
        /// _fromType and _curViewId are written only by the start case and read by the flip case.
        /// </summary>
        private ListDetailsView _view;
        private string _dataUrl;
        private GlobalContentype _fromType;
        private int _curViewId;

        public ListDetailsViewAction() : base()
        {
        }

        public override void HandleNotification(NotificationData notification)
        {
            if (ViewComponent != null)
            {
                _view = (ListDetailsView)ViewComponent;
            }
            switch (notification.Name)
            {
                case NotifyConstant.CallMainListDetailsViewProxyStart:
                    // Data is an object array holding the URL, the content type as an int, then an
                    // optional subtype and an optional page number.
                    var dataurl = (string)((object[])notification.Data)[0];
                    int type = (int)((object[])notification.Data)[1];
                    // subtype is only logged; it takes no further part in the request.
                    int subtype = -1;
                    if (((object[])notification.Data).Length > 2)
                    {
                        subtype = (int)((object[])notification.Data)[2];
                    }

                    DebugHelper.Log("subtype="+subtype);

                    int pageNum = 0;
                    if (((object[])notification.Data).Length > 3)
                    {
                        pageNum = (int)((object[])notification.Data)[3];
                    }

                    // Enum.ToObject does not check that the int is a defined GlobalContentype, so
                    // an unknown value passes through unchanged.
                    GlobalContentype fromtype = (GlobalContentype)(int)System.Enum.ToObject(typeof(GlobalContentype), type);
                    var viewBackInfo = App.UIMgr.GetTopStackView();
                    _dataUrl = dataurl;
                    _fromType = fromtype;
                    // viewId is captured in a local so the callback compares against the view of
                    // this request, even if a later start overwrites _curViewId.
                    int viewId = viewBackInfo.viewId;
                    _curViewId = viewId;
                    if (pageNum <= 0)
                        pageNum = 1;
                    // Pages are 1-based with nine items each, so the offset is (page - 1) * 9:
                    // page 3 starts at index 18, and a page number of 0 or less becomes page 1 at
                    // index 0.
                    int pageIndex = (pageNum - 1) * 9;
                    App.ProxyMgr.GetProxy<CommonListProxy>().GetCommonListInfo(dataurl, pageIndex, 9, (vos) =>
                    {
                        ViewInfo currentview = App.UIMgr.GetTopStackView();
                        if (currentview.viewId == viewId)
                        {
                            //设置横屏版数据
                            if (vos != null && vos.data != null)
                            {
                                if (vos.data.landscape_url != null)
                                {
                                    // Hands the landscape contents to the view info, with the
                                    // remaining arguments fixed at 1 and two empty strings.
                                    currentview.SetHorizonalVersionData((int)fromtype, 1, vos.data.landscape_url.contents, string.Empty, string.Empty);
                                }
                                else
                                {
                                    Debug.LogError("url = " + dataurl + ", vo.data == null || vo.data.landscape_url == null ");
                                }

                                // The page number travels with the data so the handler below can
                                // pass it to the view.
                                App.Notifier.SendNotification(NotifyConstant.SetMainListDetailsViewData, vos, fromtype, pageNum);

                            }
                        }
                        else
                        {
                            Debug.LogError("viewBackInfo.viewId != curViewId");
                        }
                    });
                    break;
                case NotifyConstant.SetMainListDetailsViewData:
                    // vo.data.total arrives as text and must hold a whole number for int.Parse.
                    var vo = (CommonListVO)((object[])notification.Data)[0];
                    GlobalContentype from = (GlobalContentype)(int)((object[])notification.Data)[1];
                    int curpagenum = (int)((object[])notification.Data)[2];
                    if (vo.data != null)
                    {
                        _view.SetItemContent(vo.data.list, curpagenum, int.Parse(vo.data.total), from);
                    }
                    else
                    {
                        Debug.LogError("dataurl : '" + _dataUrl + "' is null");
                    }
                    break;
                case NotifyConstant.SetListDetailPageData:
                    Debug.LogError(string.Empty);
					break;
                case NotifyConstant.ClearListDetailsView:
                    _view.SetItemContentActive();
                    break;
                case NotifyConstant.ListDetailsFlipOver:
                    // Uses the URL, type and view id stored by the last start notification. Unlike
                    // the start case, it also records the new page number and the contents URL on
                    // the view info before refreshing.
                    int pageNum1 = (int)((object[])notification.Data)[0];
                    int pageIndex1 = (pageNum1 - 1) * 9;
                    App.ProxyMgr.GetProxy<CommonListProxy>().GetCommonListInfo(_dataUrl, pageIndex1, 9, (vos) =>
                    {
                        ViewInfo currentview = App.UIMgr.GetTopStackView();
                        if (currentview.viewId == _curViewId)
                        {
                            currentview.SetCurrentPageIndex(pageNum1);
                            currentview.SetContentsurl(_dataUrl);
                            //设置横屏版数据
                            if (vos != null && vos.data != null)
                            {
                                if (vos.data.landscape_url != null)
                                {
                                    currentview.SetHorizonalVersionData((int)_fromType, 1, vos.data.landscape_url.contents, string.Empty, string.Empty);
                                }
                                else
                                {
                                    Debug.LogError("url = " + _dataUrl + ", vo.data == null || vo.data.landscape_url == null ");
                                }

                                App.Notifier.SendNotification(NotifyConstant.SetMainListDetailsViewData, vos, _fromType, pageNum1);

                            }
                        }
                        else
                        {
                            Debug.LogError("viewBackInfo.viewId != curViewId");
                        }
                    });
                    break;
                default:
                    break;
            }
        }

		public override List<string> ListNotificationString()
        {
            return new List<string>()
            {
                NotifyConstant.CallMainListDetailsViewProxyStart,
                NotifyConstant.SetListDetailPageData,
                NotifyConstant.ClearListDetailsView,
                NotifyConstant.ListDetailsFlipOver,
                NotifyConstant.SetMainListDetailsViewData
            };
        }

        

    }
}
