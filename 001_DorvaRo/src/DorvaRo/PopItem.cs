/*
 * Base for popup list entries. OnLoad, run from Awake, points the BFButton on the same object at
 * Show, GetFocus and LostFocus, and treats the grandparent transform as the popup owner. Show
 * collapses that owner's PopView, and subclasses call base.Show before acting on Param. Disabling
 * an item snaps the PopView shut through Reset.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace DorvaRo
{
    public class PopItem : BaseItemView
    {
        /// <summary>
        /// Value set in the inspector, which subclasses read as a quality name, an integer, or a
        /// ';'-separated pair.
        /// </summary>
        [SerializeField]
        protected string param = string.Empty;
        protected BFButton _popButton;
        protected Transform _popParentTransform;
        private PlayViewDataController _playViewDataController;
        public PopItem()
        { }
        public string Param
        {
            get { return param; }
            set
            {
                param = value;
            }
        }
        protected override void OnLoad()
        {
            _playViewDataController = Singleton<PlayViewDataController>.Instance;
            _popButton = transform.GetComponent<BFButton>();
            if (transform.parent)
            {
                _popParentTransform = transform.parent.parent.GetComponent<Transform>();
            }
            // Assignment replaces any handler the button already had instead of adding to it.
            _popButton.onClick = new System.Action(() =>
            {
                Show();
            });
            _popButton.getFocus = new System.Action(() =>
            {
                GetFocus();
            });
            _popButton.lostFocus = new System.Action(() =>
            {
                LostFocus();
            });
        }
        protected override void Show()
        {
            // Fetched again here because OnLoad skips it when the item has no parent at load time.
            if (_popParentTransform == null)
            {
                _popParentTransform = transform.parent.parent.GetComponent<Transform>();
            }
            if (_popParentTransform.GetComponent<PopView>())
            {
                _popParentTransform.GetComponent<PopView>().PushViewTween();
            }
        }
        /// <summary>
        /// Only makes sure the cached references exist; subclasses extend it to update the owner.
        /// </summary>
        public virtual void SelectItemButton()
        {
            if (_popParentTransform == null)
            {
                _popParentTransform = transform.parent.parent.GetComponent<Transform>();
            }
            if (_popButton == null)
            {
                _popButton = transform.GetComponent<BFButton>();
            }
        }
        protected override void OnLDisable()
        {
            base.OnLDisable();
            if (_popParentTransform == null)
            {
                _popParentTransform = transform.parent.parent.GetComponent<Transform>();
            }
            // Reset sets the size directly with no tween, so the popup closes at once when this
            // item is disabled.
            if (_popParentTransform.GetComponent<PopView>()) { _popParentTransform.GetComponent<PopView>().Reset(); }
        }
        public virtual void GetFocus()
        {
            // Sent on every hover of any item.
            App.Notifier.SendNotification("PanoramaVideoPlayRefresh");

        }
        public virtual void LostFocus() { }
    }
}
