/*
 * Binds the view and registers RecommandViewAction by its type name.
 */
using DorvaRo;
using UnityEngine;

namespace DorvaRo
{
  public class RecommandView : BaseView
  {

    public override void ViewBind()
    {
      base.ViewBind();
      RegisterAction(typeof (RecommandViewAction).Name);
    }
  }
}
