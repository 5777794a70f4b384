/*
 * Fills and lays out a vertical column of up to five left-nav buttons, taken from the view's own
 * child buttons. On the first enable the child buttons are collected once, in hierarchy order.
 * SetItemContent gives each entry an icon, label, selection state, height and position. It wires
 * each click to open the channel column and record the request on the top stack view, and it hides
 * the buttons left over. Whenever the view is disabled, every button's label and icon are hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DorvaRo;
using LitJson;

namespace DorvaRo
{
    public class ChannelColumnLeftView : BaseView
    {
        /// <summary>
        /// Child buttons in hierarchy order, filled once on the first enable and indexed in step
        /// with the data entries.
        /// </summary>
        private List<BFButton> _contentItems = new List<BFButton>();
        /// <summary>
        /// Column height read from the view's RectTransform on the first enable; the items and gaps
        /// share this space.
        /// </summary>
        private float _navHeight;

        /// <summary>
        /// Gap between items, used when the count is not five; five items use the smaller gap
        /// below.
        /// </summary>
        private float _fourItemSpace = 14;
        private float _fiveItemSpace = 11.5f;

        private bool _isStart;

        public ChannelColumnLeftView()
        {
        }

        public override void ViewBind()
        {
            base.ViewBind();

            RegisterAction(typeof(ChannelColumnLeftViewAction).Name);
        }

        /// <summary>
        /// The first enable collects every direct child that has a BFButton, hides its icon and
        /// text, and selects the first. Later enables reset all but the first to normal with hidden
        /// labels and select the first again. Both paths throw if the view has no child buttons.
        /// </summary>
        public void OnEnable()
        {
            base.OnEnable();
            if (_isStart)
            {
                for (int i = 1; i < _contentItems.Count; i++)
                {
                    _contentItems[i].SetNormal();
                    SetLeftItemActiveState(false, _contentItems[i].gameObject);
                }
                _contentItems[0].SetSelectable();
            }
            else
            {
                _isStart = true;
                _navHeight = base.gameObject.GetComponent<RectTransform>().sizeDelta.y;
                foreach (Transform t in base.transform)
                {
                    var item = t.GetComponent<BFButton>();
                    if (item != null)
                    {
                        _contentItems.Add(item);
                        SetLeftItemActiveState(false, item.gameObject);
                    }
                }
                _contentItems[0].SetSelectable();
            }
        }

        public void OnDisable()
        { 
            foreach (Transform t in base.transform)
            {
                var item = t.GetComponent<BFButton>();
                if (item != null)
                {
                    SetLeftItemActiveState(false, item.gameObject);
                }
            }
        }

        /// <summary>
        /// Shows or hides a button's icon image and text together; both children must exist under
        /// the given object.
        /// </summary>
        public void SetLeftItemActiveState(bool isActive,GameObject obj)
        {
            Image icon = this.GetChildWight<Image>("icon", obj);
            icon.enabled = isActive;
            Text t = this.GetChildWight<Text>("Text", obj);
            t.enabled = isActive;
        }

        /// <summary>
        /// Shares the column height equally once the gaps are taken out, caps each item at 166, and
        /// centres item i below the top. Example: height 700 with four items gives (700 − 3·14)/4 =
        /// 164.5, and item 1 sits at y = −(82.25 + 164.5 + 14) = −260.75.
        /// </summary>
        private void CaculateItemPosition(RectTransform curTrans,int totalItemCount,int currentIndex)
        {
            float medianItemSpace = _fourItemSpace;
            if (totalItemCount == 5)
            {
                medianItemSpace = _fiveItemSpace;
            }
            float width = (_navHeight - medianItemSpace * (totalItemCount - 1)) / totalItemCount;
            width = Mathf.Clamp(width,width,166);
            curTrans.sizeDelta = new Vector2(curTrans.sizeDelta.x, width);
            float posy = width / 2.0f + currentIndex * width + currentIndex * medianItemSpace;
            curTrans.anchoredPosition = new Vector2(curTrans.anchoredPosition.x, posy * -1);
        }

        public void SetItemContent(CommonNavLeftData[] datas,string currentSelectNavId = "-1000")
        {
            Start();

            string[] tempNavIcons = null;

            // If any entry has either of the two fixed titles, the first icon set is used;
            // otherwise the second set is used, whose last two slots share one icon.
            bool isGame = false;
            for (int i = 0; datas != null && i < datas.Length; i++)
            {
                if (datas[i].title == "游戏")
                {
                    isGame = true;
                    break;
                }
                 if (datas[i].title == "软件")
                {
                    isGame = true;
                    break;
                }
            }
            if (isGame)
            {
                tempNavIcons = new string[5];
                tempNavIcons[0] = "game";
                tempNavIcons[1] = "software";
                tempNavIcons[2] = "boon";
                tempNavIcons[3] = "classification";
                tempNavIcons[4] = "ranking";
            
            }
            else
            {
                tempNavIcons = new string[5];
                tempNavIcons[0] = "3DVR";
                tempNavIcons[1] = "movie";
                tempNavIcons[2] = "panorama3d";
                tempNavIcons[3] = "TV";
                tempNavIcons[4] = "TV";
            }
      

            // Null data hides every active button and returns without touching labels or handlers.
            if (datas == null)
            {
                for (int i = 0; i < _contentItems.Count; i++)
                {
                    if (_contentItems[i].gameObject.activeInHierarchy)
                    {
                        _contentItems[i].gameObject.SetActive(false);
                    }
                }
                return;
            }


            Debug.LogWarning("datas.Length : " + datas.Length+", "+base.transform.parent);
            for (int i = 0; i < datas.Length; i++)
            {
                // At most five entries are shown; any extra entries are logged and dropped.
                if (i > 4)
                {
                    Debug.LogError("datas.Length can't more than 5 at column");
                    break;
                }
                if (tempNavIcons == null || i > tempNavIcons.Length-1)
                {
                    Debug.LogError("tempNavIcons == null || i > (tempNavIcons.Length i= " + i + ", length = " );
                    break;
                }
                var icon = _contentItems[i].transform.FindChild("icon").GetComponent<BFImageConfig>();
                icon.imageName = tempNavIcons[i];
                // SetActive(true) on an object that is already active raises no enable event, so
                // the icon's OnEnable is called directly after its image name changes.
                if (!_contentItems[i].gameObject.activeInHierarchy)
                {
                    _contentItems[i].gameObject.SetActive(true);
                }
                else
                {
                    icon.OnEnable();
                }

                SetLeftItemActiveState(true, _contentItems[i].gameObject);
                CommonNavLeftData itemData = datas[i];
                BFButton btn = _contentItems[i];
                btn.Data = itemData;
                // With the default id the first entry is selected; otherwise the entry whose
                // nav_id matches is selected and the rest are set to normal.
                if (currentSelectNavId == "-1000" && i == 0)
                {
                    btn.SetSelectable();
                }
                else if (itemData.nav_id == currentSelectNavId)
                {
                    btn.SetSelectable();
                }
                else
                {
                    btn.SetNormal();
                }
                CaculateItemPosition(btn.GetComponent<RectTransform>(), datas.Length, i);
                // itemData and btn are declared inside the loop, so each handler captures its own
                // entry.
                btn.onClick = () =>
                {
                    App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", itemData);
                    ViewInfo temp = App.UIMgr.GetTopStackView();
                    // The head nav's current id is stored with the request only when the top view
                    // has vertical head data and the entry is not type 8.
                    if(temp._verticalData!= null && temp._verticalData.headData!=null && int.Parse(itemData.type) != 8)
                    {
                        temp.SetBindRequestData(itemData.type, itemData.subtype, itemData.url, itemData.nav_id,
                            temp._verticalData.headData.currentNavId);
                    }
					else
					{
						temp.SetBindRequestData(itemData.type, itemData.subtype, itemData.url);
					}
                    // Selection is exclusive: a click resets every other button to normal.
                    for (int j = 0; j < _contentItems.Count; j++)
                    {
                        if (_contentItems[j] != btn)
                        {
                            _contentItems[j].SetNormal();
                        }
                    }
                };
                SetLabel(_contentItems[i].gameObject, "Text", itemData.title);

                var img = btn.GetComponent<Image>();
                img.SetAllDirty();
            }
            // Buttons beyond the data count are hidden.
            for (int i = datas.Length; i < _contentItems.Count; i++)
            {
                if (_contentItems[i].gameObject.activeInHierarchy)
                {
                    _contentItems[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
