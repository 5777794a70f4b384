using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One entry of UIManager's view and popup stacks and of its persistent and section lists.
/// viewId changes whenever the content shown changes (a new entry, or ViewIdIncrease), so an
/// asynchronous reply compares it with the top view's id to drop answers for content already left.
/// _verticalData is the portrait redirect data that reopens the same content
/// ("VerticalRedirectOneMsg"), _horizonalData what is handed to the landscape version, and
/// viewBindRequestDataList the notifications sent again to refill the view when it comes back.
/// </summary>
public class ViewInfo
{
    /// <summary>Seconds after which recorded request data is requested again when the view comes back.</summary>
    public const float RequestDataTimeout = 300f;

    public string viewName;
    public BFUIPanel viewPanel;
    public int viewId;
    public HorizonalVersionData _horizonalData;
    public VerticalVersionData _verticalData;
    public List<ViewBindRequestData> viewBindRequestDataList = new List<ViewBindRequestData>();

    public ViewInfo()
    {
        ViewIdIncrease();
    }

    public GameObject viewObj
    {
        get
        {
            return viewPanel != null ? viewPanel.gameObject : null;
        }
    }

    public void ViewIdIncrease()
    {
        viewId = ++UIManager.viewIdTicks;
    }

    /// <summary>
    /// True when the recorded data must be requested again: no panel shows it any more (an entry
    /// stacked without a view, or a view destroyed on close), or it is older than RequestDataTimeout.
    /// </summary>
    public bool IsRequestDataTimeout()
    {
        if (viewPanel == null)
        {
            return true;
        }

        for (int i = 0; i < viewBindRequestDataList.Count; i++)
        {
            if (Time.realtimeSinceStartup - viewBindRequestDataList[i].requestTime > RequestDataTimeout)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Records a notification to send again, with data, when the view comes back. An older entry of
    /// the same name is replaced; isClearOld drops all older entries first.
    /// </summary>
    public void SetBindRequestData(object data, string notifyMessage, bool isMutexVerticalData = false, bool isClearOld = false)
    {
        if (isClearOld)
        {
            viewBindRequestDataList.Clear();
        }
        else
        {
            viewBindRequestDataList.RemoveAll(d => d.NotifyMessage == notifyMessage);
        }
        viewBindRequestDataList.Add(new ViewBindRequestData(notifyMessage, data, isMutexVerticalData, Time.realtimeSinceStartup));
    }

    /// <summary>
    /// Records the portrait redirect data of the content shown: type, subtype, url, the selected
    /// left nav id and, when given, the head nav id and url.
    /// </summary>
    public void SetBindRequestData(string type, string subType, CommonNavItemUrlVO url, string navId = null, string headNavId = null, string headUrl = null)
    {
        VerticalVersionData data = new VerticalVersionData();
        data.type = type;
        data.subType = subType;
        data.landscapeUrlBean = url;
        data.currentNavId = navId;
        if (headNavId != null || headUrl != null)
        {
            data.headData = new VerticalVersionHeadData();
            data.headData.currentNavId = headNavId;
            data.headData.headUrl = headUrl;
        }
        _verticalData = data;
    }

    /// <summary>As above, with the contents url given as a string.</summary>
    public void SetBindRequestData(string type, string subType, string url, string navId = null, string headNavId = null, string headUrl = null)
    {
        CommonNavItemUrlVO urlVO = new CommonNavItemUrlVO();
        urlVO.contents = url;
        SetBindRequestData(type, subType, urlVO, navId, headNavId, headUrl);
    }

    public void SetCurrentNavId(string navId)
    {
        if (_verticalData != null)
        {
            _verticalData.currentNavId = navId;
        }
    }

    public void SetCurrentPageIndex(int page)
    {
        if (_verticalData != null)
        {
            _verticalData.currentPage = page;
        }
    }

    public void SetSubType(string subType)
    {
        if (_verticalData != null)
        {
            _verticalData.subType = subType;
        }
    }

    /// <summary>Replaces the contents url of the redirect data, keeping its nav url.</summary>
    public void SetContentsurl(string url)
    {
        if (_verticalData != null)
        {
            CommonNavItemUrlVO urlVO = new CommonNavItemUrlVO();
            urlVO.contents = url;
            if (_verticalData.landscapeUrlBean != null)
            {
                urlVO.nav = _verticalData.landscapeUrlBean.nav;
            }
            _verticalData.landscapeUrlBean = urlVO;
        }
    }

    public void SetHorizonalVersionData(int type, int subType, string url, string title = "", string resId = "", JumpAdditionalData jaData = null)
    {
        HorizonalVersionData data = new HorizonalVersionData();
        data.type = type;
        data.subType = subType;
        data.url = url;
        data.title = title;
        data.resId = resId;
        data.jaData = jaData;
        _horizonalData = data;
    }

    /// <summary>Attaches (or with null clears) the extra jump data of the landscape data, if any.</summary>
    public void SetHorizonalVersionAdditionalData(JumpAdditionalData jaData)
    {
        if (_horizonalData != null)
        {
            _horizonalData.jaData = jaData;
        }
    }
}
