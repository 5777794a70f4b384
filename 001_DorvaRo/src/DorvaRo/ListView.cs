/*
 * Registers ListViewAction as its action when bound; it has no other behaviour of its own.
 */
using UnityEngine;

namespace DorvaRo
{
    public class ListView : BaseView
    {
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(ListViewAction).Name);
        }

    }
}
