/*
 * View that only registers NetErrorViewAction when bound.
 */
using Horizon;
using UnityEngine;

public class NetErrorView : BaseView
{
    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(NetErrorViewAction).Name);
    }

}
