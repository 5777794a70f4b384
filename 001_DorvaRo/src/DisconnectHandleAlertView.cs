/*
 * Popup that darkens the scene graphics while open and brightens them again on close. Its Cancel
 * button closes the popup and then runs the callback stored by SetParam, if one is set.
 */
using Horizon;
using UnityEngine;
using DorvaRo;
public class DisconnectHandleAlertView : BaseView 
{
    Action closeCallback;
    public DisconnectHandleAlertView()
    {

    }

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(DisconnectHandleALertViewAction).Name);
    }
    
    public override void OnOpen()
    {
        base.OnOpen();
        DorvaRo.GraphicController.instance.TurnDark();
        SetBtnClickMethod("CancelBtn", gameObject, () =>
        {
            App.UIMgr.ClosePopup();
            if(closeCallback != null)
            {
                closeCallback();
            }
        });
    }
    /// <summary>
    /// Call this before Cancel is pressed; with a null callback, Cancel only closes the popup.
    /// </summary>
    public void  SetParam(Action callback)
    {
        closeCallback = callback;
    }
    public override void OnClose()
    {
        base.OnClose();
        DorvaRo.GraphicController.instance.TurnBright();
    }
}
