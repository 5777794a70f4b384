/*
 * Full user-information view; beyond the base binding, it only registers UserInformationViewAction
 * by its type name.
 */
using UnityEngine;

namespace DorvaRo
{
    public class UserInformationView : BaseView
    {
        public UserInformationView () : base ()
        {
        }

        #region implement
        public override void ViewBind ()
        {
            base.ViewBind ();
            RegisterAction (typeof(UserInformationViewAction).Name);
        }
        #endregion
    }
}
