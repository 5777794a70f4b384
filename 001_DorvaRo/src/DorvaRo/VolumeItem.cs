/*
 * Volume step whose value is the integer in its button's label text rather than Param. A click
 * collapses the popup, sets that volume, and switches the owner's icon to mute for 0 or sound-on
 * otherwise. Focus handling makes the fill images act like a bar that stays filled up to the item
 * under focus.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Unitycoding;
namespace DorvaRo
{
    public class VolumeItem : PopItem
    {
        private PlayViewDataController _playViewDataController;
        public VolumeItem()
        {

        }
        protected override void OnLoad()
        {
            base.OnLoad();
            _playViewDataController = Singleton<PlayViewDataController>.Instance;
            _popParentTransform = transform.parent.parent.GetComponent<Transform>();
        }
        protected override void Show()
        {
            base.Show();
            // The label must parse as an integer; it is read again below to choose the icon.
            _playViewDataController.SetVolume(Convert.ToInt32(_popButton.GetComponentInChildren<Text>().text));
            if (Convert.ToInt32(_popButton.GetComponentInChildren<Text>().text) == 0)
            {
                _popParentTransform.GetComponent<BFSwitchComponent>().SwitchImage("playerbar_mute");
            }
            else
            {
                _popParentTransform.GetComponent<BFSwitchComponent>().SwitchImage("playerbar_soundon");
            }
        }
        public override void GetFocus()
        {
            base.GetFocus();
            if (Convert.ToInt32(_popButton.GetComponentInChildren<Text>().text) == 0)
            {
                // Focusing the 0 item asks the owner's VolumePopView to refresh.
                _popParentTransform.GetComponent<VolumePopView>().FreshVolume();
            }
        }
        public override void LostFocus()
        {
            base.LostFocus();

            // Acts only when focus moves to another VolumeItem. Leaving 40 for 60 keeps this item
            // full, while leaving 60 for 40 clears it.
            if (CenterCross.Instance.CurrentNode != null && CenterCross.Instance.CurrentNode.GetComponent<VolumeItem>())
            {
                if (Convert.ToInt32(CenterCross.Instance.CurrentNode.GetComponent<VolumeItem>().GetComponentInChildren<Text>().text) < Convert.ToInt32(_popButton.GetComponentInChildren<Text>().text))
                {
                    _popButton.fillImage.fillAmount = 0;
                    _popButton.isfillFullAfterExit = false;
                    _popButton.FreshFillImage();
                }
                else
                {
                    _popButton.fillImage.fillAmount = 1;
                    _popButton.isfillFullAfterExit = true;
                    _popButton.FreshFillImage();
                }
            }
        }
    }
}
