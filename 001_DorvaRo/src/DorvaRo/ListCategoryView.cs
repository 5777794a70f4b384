/*
 * A left category list that reuses the BFButton children under this transform as fixed slots.
 * Start collects the slots once. SetItemContent fills one slot per entry, marks the selected id,
 * and hides the unused slots. Each slot's click updates the top stack view's nav id and request
 * data and notifies the center column. SetLeftViewDiabale hides the background and every slot.
 * Both public methods call Start first, so they work even before Unity has run it.
 */
#region using
using System.Collections.Generic;
using DorvaRo;
using UnityEngine;

#endregion

namespace DorvaRo
{
    public class ListCategoryView : BaseView
    {
        #region members
        /// <summary>
        /// Holds direct children that carry a BFButton, in transform order; the slot count caps how
        /// many entries can show.
        /// </summary>
        private readonly List<BFButton> _contentItems = new List<BFButton>();

        private GameObject _BG;
        #endregion


        #region methods


        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(ListCategoryViewAction).Name);
        }

        /// <summary>
        /// Guards Start, since it is called both by Unity and by the public methods.
        /// </summary>
        private bool _isStart;
        public void  Start()
        {
          if (_isStart)
            return;
          _isStart = true;
          _BG = GetChild("BG");
            
          foreach (var item in transform)
            {
                var btn = ((Transform)item).GetComponent<BFButton>();
                if (btn == null)
                {
                    continue;
                }
                _contentItems.Add(btn);
            }
        }
        public void SetItemContent(CommonNavLeftData[] datas, int currentId)
        {
          Start();
          if (!_BG.gameObject.activeInHierarchy)
          {
            _BG.SetActive(true);
          }
          UnityEngine.Debug.LogError("Left Nav CommonNavLeftData : " + currentId);
            for (int i = 0; i < _contentItems.Count; i++)
            {
                _contentItems[i].SetNormal();
            }

            // A currentId of zero or less selects the first slot, so at least one slot must exist.
            if (currentId <= 0)
            {
              _contentItems[0].SetSelectable();
            }
            for (int i = 0; i < datas.Length; i++)
            {
              // Entries beyond the slot count are dropped without notice.
              if (i > _contentItems.Count - 1)
              {
                continue;
              }
              if (!_contentItems[i].gameObject.activeInHierarchy)
              {
                _contentItems[i].gameObject.SetActive(true);
              }
              var itemData = datas[i];
              var btn = _contentItems[i];
              btn.Data = itemData;
              // nav_id must parse as an int, or int.Parse throws. For example, currentId 12 with
              // nav ids "3" and "12" selects the second slot.
              if (currentId == int.Parse(datas[i].nav_id) && currentId > 0 )
              {
                btn.SetSelectable();
              }
              // itemData and btn are declared inside the loop, so each click handler captures its
              // own entry and slot.
              btn.onClick = () =>
              {
                ViewInfo topStackView = App.UIMgr.GetTopStackView();
                int type = int.Parse(itemData.type);
                // Type 8 leaves the top view's current nav id unchanged; type must parse as an
                // int.
                if (type != 8)
                {
                  topStackView.SetCurrentNavId(itemData.nav_id);
                }
                // Rewrites the shared entry in place, so a "-1" nav id keeps type "-1" and subtype
                // "1" on later clicks too.
                if (itemData.nav_id == "-1")
                {
                  itemData.type = "-1";
                  itemData.subtype = "1";
                }
                App.Notifier.SendNotification("OpenChannelColumnCenterViewByType", itemData);
                ViewInfo topStackViewStub = App.UIMgr.GetTopStackView();
                topStackViewStub.SetBindRequestData(itemData.type, itemData.subtype, itemData.url, null);
                // Resets every other slot; the clicked one keeps whatever state the button gave
                // it.
                for (int index = 0; index < _contentItems.Count; index++)
                {
                  if (_contentItems[index] != btn)
                  {
                    _contentItems[index].SetNormal();
                  }
                }
              };
              SetLabel(_contentItems[i].gameObject, "Text", itemData.title, 7);
            }

            // Hides slots left over when there are fewer entries than slots.
            for (int i = datas.Length ;i < _contentItems.Count; i++)
            {
              if (_contentItems[i].gameObject.activeInHierarchy)
              {
                _contentItems[i].gameObject.SetActive(false);
              }
            }
        }

        public void SetLeftViewDiabale()
        {
          Start();
          if (_BG.gameObject.activeInHierarchy)
          {
            _BG.SetActive(false);
          }

          for (int i = 0; i < _contentItems.Count; i++)
          {
            var btn = _contentItems[i];
            if (btn.gameObject.activeInHierarchy)
            {
              btn.gameObject.gameObject.SetActive(false);
            }
          }
        }

        #endregion
    }
}
