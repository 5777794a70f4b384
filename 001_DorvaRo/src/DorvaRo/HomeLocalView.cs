/*
 * Home view for local content; binding registers HomeLocalViewAction, and its opening animation
 * adds nothing to the base behaviour.
 */
using UnityEngine;

namespace DorvaRo
{
    public class HomeLocalView : BaseView
	{
        public override void ViewBind ()
        {
	        base.ViewBind ();
	        RegisterAction (typeof(HomeLocalViewAction).Name);
	    }

        public override void OnOpenAnimStart()
        {
            base.OnOpenAnimStart();
        }
        
    }
}
