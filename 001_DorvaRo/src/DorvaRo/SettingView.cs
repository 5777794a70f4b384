/*
 * Drives a settings menu whose three buttons open detail popups by notification as each one gains
 * focus. A shared canFocus flag lets one focus handler act, then blocks all three until it is set
 * true again. It is set true either by SetFocus from a button's lostFocus handler or by the view
 * action on "FreshFocus". SetVisable shows or hides a button's two images and label by alpha, so a
 * focused light or cache button fades out while the other stays visible.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class SettingView : BaseView
    {
        [SerializeField]
        private BFButton _lightButton;
        [SerializeField]
        private BFButton _cacheButton;
        [SerializeField]
        private BFButton _aboutButton;
        
        /// <summary>
        /// Gate for the three getFocus handlers. Whichever handler runs clears it, so repeated
        /// focus events do nothing until SetFocus restores it.
        /// </summary>
        private bool canFocus = true;     

        public SettingView()
        {
        }

        private void Start()
        {
            // Collected once in Start. The lostFocus handlers compare the cursor's current node by
            // name against these panels, so panels added later never match.
            BFSelectablePanel[] bfSelectablePanel = this.gameObject.GetComponentsInChildren<BFSelectablePanel>();
            _lightButton.getFocus = () =>
            {
                if (!canFocus)
                    return;
                App.Notifier.SendNotification("OpenLightDetailView");
                this.SetVisable(_lightButton.gameObject, false);
                this.SetVisable(_cacheButton.gameObject, true);

                canFocus = false;

            };

            _cacheButton.getFocus = () =>
            {
                if (!canFocus)
                    return;
                App.Notifier.SendNotification("OpenCacheDetailView");
                this.SetVisable(_lightButton.gameObject, true);
                this.SetVisable(_cacheButton.gameObject, false);

                canFocus = false;
            };

            _aboutButton.getFocus = () =>
            {
                if (!canFocus)
                    return;
                this.SetVisable(_lightButton.gameObject, true);
                this.SetVisable(_cacheButton.gameObject, true);
                GraphicController.instance.TurnDark();
                App.Notifier.SendNotification("OpenAboutDetailView");
                canFocus = false;
            };

            _aboutButton.lostFocus = () =>
            {
                // Re-arms focus when the cursor is on no node, or on a node named like one of this
                // view's selectable panels. Moving onto anything else leaves canFocus false.
                if (CenterCross.Instance.CurrentNode == null || (CenterCross.Instance.CurrentNode != null && (bfSelectablePanel.Any(p => p.name == CenterCross.Instance.CurrentNode.name))))
                    this.SetFocus();
            };

            _cacheButton.lostFocus = () =>
            {
                if (CenterCross.Instance.CurrentNode == null || (CenterCross.Instance.CurrentNode != null && (bfSelectablePanel.Any(p => p.name == CenterCross.Instance.CurrentNode.name))))
                    this.SetFocus();

            };

            _lightButton.lostFocus = () =>
            {
                if (CenterCross.Instance.CurrentNode == null || (CenterCross.Instance.CurrentNode != null && (bfSelectablePanel.Any(p => p.name == CenterCross.Instance.CurrentNode.name))))
                    this.SetFocus();
            };
        }

        public override void OnOpen()
        {
            base.OnOpen();
            this.SetVisable(_lightButton.gameObject, true);
            this.SetVisable(_cacheButton.gameObject, true);
        }

        private void OnEnable()
        {
            this.SetVisable(_lightButton.gameObject, true);
            this.SetVisable(_cacheButton.gameObject, true);
        }

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(SettingViewAction).Name);
        }

        /// <summary>
        /// Expects children named "image", "image (1)" and "nameText" under obj. Only alpha
        /// changes, between 0 and 1, so a hidden item stays active and keeps its place in the
        /// layout.
        /// </summary>
        public void SetVisable(GameObject obj, bool isTrue)
        {
            GameObject image1 = GetChild("image", obj);
            GameObject image2 = GetChild("image (1)", obj);
            GameObject child = GetChild("nameText", obj);

            image1.GetComponent<Image>().color = new Color(1, 1, 1, isTrue ? 1 : 0);
            // SetAllDirty makes the Image rebuild its graphic so the new alpha is drawn.
            image1.GetComponent<Image>().SetAllDirty();
            image2.GetComponent<Image>().color = new Color(1, 1, 1, isTrue ? 1 : 0);
            image2.GetComponent<Image>().SetAllDirty();
            child.GetComponent<Text>().color = new Color(1, 1, 1, isTrue ? 1 : 0);
        }

        public void SetFocus()
        {
            canFocus = true;
        }
    }
}
