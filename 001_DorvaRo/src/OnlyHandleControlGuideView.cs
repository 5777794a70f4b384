/*
 * Popup whose Cancel button closes it and then runs the callback stored by SetParam, if one is
 * set; it leaves the scene brightness unchanged.
 */
using Horizon;
using UnityEngine;
using DorvaRo;
public class OnlyHandleControlGuideView : BaseView 
{
    Action closeCallback;

    public OnlyHandleControlGuideView()
    {
    }

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(OnlyHandleControlGuideViewAction).Name);
    }
    
    public override void OnOpen()
    {
        base.OnOpen();
        SetBtnClickMethod("CancelBtn", gameObject, () =>
        {
            App.UIMgr.ClosePopup();
            if (closeCallback != null)
            {
                closeCallback();
            }
        });
    }
    /// <summary>
    /// With a null callback, Cancel only closes the popup.
    /// </summary>
    public void SetParam(Action callback)
    {
        closeCallback = callback;
    }

    public override void OnClose()
    {
        base.OnClose();
    }
}
