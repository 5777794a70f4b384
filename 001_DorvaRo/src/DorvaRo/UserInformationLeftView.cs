/*
 * Shows the signed-in user's nickname and avatar in the left panel, and fills them again each time
 * the panel opens.
 */
using UnityEngine;

namespace DorvaRo
{
    public class UserInformationLeftView : BaseView
    {
        public UserInformationLeftView () : base ()
        {
        }

        #region implement
        public override void ViewBind ()
        {
            base.ViewBind ();
            // The action is registered by its type name, so renaming UserInformationLeftViewAction
            // changes the key this view binds to.
            RegisterAction (typeof(UserInformationLeftViewAction).Name);
        }
        #endregion

        #region self
        public override void OnOpen ()
        {
            base.OnOpen ();
            SetContent ();
        }

        public override void OnClose ()
        {
            base.OnClose ();
        }

        private void SetContent ()
        {
            // When logged in, the nickname goes to the child named Text and the avatar loads from
            // logoUrl into icon. When logged out, the label is cleared and icon hidden, so nothing
            // from an earlier user stays visible.
            if (Services.UserService.CheckUserLogin()) {
                UserAccountData userAccountData = Services.UserService.GetUserAccountData ();
                SetLabel (gameObject, "Text", userAccountData.nickName);

                GameObject icon = GetChild ("icon");
                icon.SetActive (true);

                AddTexture ("icon", gameObject, userAccountData.logoUrl);
            } else {
                SetLabel (gameObject, "Text", string.Empty);

                GameObject icon = GetChild ("icon");
                icon.SetActive (false);

                DebugHelper.Log ("userAccountData is null!!");
            }
        }
        #endregion

    }
}
