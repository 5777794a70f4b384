/*
 * Registers RecommandViewAction... no: binds the view and registers HomeVideoViewAction by its
 * type name.
 */
using DorvaRo;
using UnityEngine;

namespace DorvaRo
{
  public class HomeVideoView : BaseView
  {

    public override void ViewBind()
    {
      base.ViewBind();
      RegisterAction(typeof(HomeVideoViewAction).Name);
    }
  }
}
