/*
 * Install confirmation view that dims the scene while open, brightens it on close, and wires its
 * cancel button to close the popup and then clear the horizontal-version additional data on the
 * top stacked view.
 */
using UnityEngine;
using DorvaRo;
using System;

public class InstallConfirmView : BaseView
{
    private static Action okAction;

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(InstallConfirmViewAction).Name);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        GraphicController.instance.TurnDark();

        // The top stack view is read only after ClosePopup has been called.
        SetBtnClickMethod("CancelBtn", this.gameObject, () =>
        {
            App.UIMgr.ClosePopup();
            var viewInfo = App.UIMgr.GetTopStackView();
            viewInfo.SetHorizonalVersionAdditionalData(null);
        }, null, false);
    }

    public override void OnClose()
    {
        base.OnClose();
        GraphicController.instance.TurnBright();
    }
}
