/*
 * Builds a skin picker from the direct children of this view. Each child holding a button found
 * under the name "Btn" becomes one entry, and its position in _contentItems is the skin index.
 * Clicking an entry sends "SkinPeeler" with that index and a store flag of true. The click also
 * moves the "typeImage" marker so only that entry shows it.
 */
using System;
using System.Collections.Generic;
using Mojing;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class SkinPeelerView : BaseView
    {
        [SerializeField]
        private MeshRenderer meshRenderer;
        private SkinManager skinChange;
        [SerializeField]
        private float blackTime = 0.2f;
        [SerializeField]
        private bool isBlack = true;
        private List<string> nameList = new List<string>();
        private List<BFButton> _contentItems = new List<BFButton>();

        public SkinPeelerView()
        {

        }
        void Start()
        {
            skinChange = App.SkinMgr;
            foreach (Transform tran in transform)
            {
                // Children where no button is found are skipped, so indices count only the
                // children that have one.
                BFButton btn = this.GetChildWight<BFButton>("Btn", tran.gameObject);
                if (btn != null)
                {
                    _contentItems.Add(btn);
                }
            }
            for (int i = 0; i < _contentItems.Count; i++)
            {
                BFButton btn = _contentItems[i];
                // Marks the saved skin on startup. If the saved index is at or beyond the button
                // count, no marker shows.
                if (i == Singleton<SettingDataController>.Instance.GetSkin())
                {
                    GameObject obj = GetChild("typeImage",btn.transform.parent.gameObject);
                    obj.SetActive(true);
                }
                btn.onClick = () =>
                {
                    // btn is declared inside the loop, so each handler captures its own button and
                    // IndexOf yields its slot. For example, the third button gives 2.
                    var index = _contentItems.IndexOf(btn);
                    App.Notifier.SendNotification("SkinPeeler", index, true);
                    GameObject obj = GetChild("typeImage", btn.transform.parent.gameObject);
                    obj.SetActive(true);
                    for (var j = 0; j < _contentItems.Count; j++)
                    {
                        if (j != index)
                        {
                            GameObject obj1 = GetChild("typeImage",_contentItems[j].transform.parent.gameObject);
                            obj1.SetActive(false);
                        }
                    }
                };
            }

            DebugHelper.Log("blackTime=" + blackTime + ", isBlack=" + isBlack);
        }

        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(SkinPeelerViewAction).Name);
        }
    }
}
