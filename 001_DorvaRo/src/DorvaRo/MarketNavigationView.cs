/*
 * Market navigation tabs built from child buttons. The first OnEnable collects the buttons and
 * selects the first one; later enables reset the others to normal and select the first again.
 * SetItemContent pairs each entry with the button at its index. Clicking a button resets the other
 * buttons and sends OpenChannelColumnCenterViewByType with that entry.
 */
using System.Collections.Generic;
using UnityEngine;
using DorvaRo;
namespace DorvaRo
{
    public class MarketNavigationView : BaseView
    {
        private bool _isStart = false;
        private List<BFButton> _contentItems = new List<BFButton>();

        public override void ViewBind()
        {
            base.ViewBind();
            this.RegisterAction(typeof(MarketNavigationViewAction).Name);
        }

        public void OnEnable()
        {
            if (_isStart)
            {
                // Starting at 1 skips the first button, which is selected again just after the
                // loop.
                for (int i = 1; i < _contentItems.Count; i++)
                {
                    _contentItems[i].SetNormal();
                }
                _contentItems[0].SetSelectable();
                return;
            }
            _isStart = true;
            foreach (Transform child in transform)
            {
                BFButton btn = child.GetComponent<BFButton>();
                if (btn != null)
                {
                    _contentItems.Add(btn);
                }
            }
            _contentItems[0].SetSelectable();
        }

        public void SetItemContent(CommonNavLeftData[] datas)
        {
            Start();
            for (int i = 0; i < datas.Length; i++)
            {
                CommonNavLeftData itemData = datas[i];
                // Entry i is paired with button i by position.
                BFButton btn = _contentItems[i];
                btn.Data = itemData;
                // btn and itemData are declared inside the loop, so each closure keeps its own
                // button and entry.
                btn.onClick = delegate
                {
                    for (int j = 0; j < _contentItems.Count; j++)
                    {
                        if (_contentItems[j] != btn)
                        {
                            _contentItems[j].SetNormal();
                        }
                    }
                    App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", new object[] { itemData });
                };
                SetLabel(_contentItems[i].gameObject,"Text", itemData.title);

            }
        }
    }
}
