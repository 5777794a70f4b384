/*
 * Shows category series entries on a fixed set of child buttons. Each button is bound to
 * DetailViewCenterProcess and gets the entry's title and background picture.
 */
using System.Collections.Generic;
using UnityEngine;
using DorvaRo;
namespace DorvaRo
{
    public class MarketCategorySeriesView : BaseView
    {
        /// <summary>
        /// Makes the child scan run once, whether Unity or SetItemContent calls Start first.
        /// </summary>
        private bool _isStart = false;
        private List<BFButton> _contentItems = new List<BFButton>();

        public override void ViewBind()
        {
            base.ViewBind();
            this.RegisterAction(typeof(MarketCategorySeriesViewAction).Name);
        }

        public void Start()
        {
            if (_isStart)
            {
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
        }

        public void SetItemContent(CommonNavLeftData[] datas)
        {
            Start();
            // The loop returns at the first entry that has no button slot, so extra entries are
            // dropped. Buttons beyond the data length keep their earlier content.
            for (int i = 0; i < datas.Length; i++)
            {
                CommonNavLeftData data = datas[i];
                if (i > _contentItems.Count - 1)
                {
                    return;
                }
                BFButton btn = _contentItems[i];
                // The entry is stored on the button and also passed to the click method.
                btn.Data = data;

                SetBtnClickMethod(btn.gameObject, "DetailViewCenterProcess", data);
                SetLabel(_contentItems[i].gameObject, "Text", data.title);

                AddTexture("Icon",_contentItems[i].gameObject, data.bg);
            }
        }

    }
}
