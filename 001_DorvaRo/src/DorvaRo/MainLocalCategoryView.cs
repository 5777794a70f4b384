/*
 * Provides the sort and refresh bar for the local lists. Awake publishes the instance in a static
 * field so other views can reset the refresh label. OnEnable rebinds the button handlers, rebuilds
 * the map from sort key to button, and reapplies the saved sort. Choosing a sort highlights only
 * its button and broadcasts the sort key as a notification name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DorvaRo
{
    public class MainLocalCategoryView : BaseView
    {
        /// <summary>
        /// Set in Awake; the details view reads it to reset the label of RefreshBfButton.
        /// </summary>
        public static MainLocalCategoryView Instance = null;

        /// <summary>
        /// The refresh button shows the member's name through ToString, so the label text is the
        /// name itself.
        /// </summary>
        public enum RefreshState
        {
            刷新 = 1,
            正在刷新 = 2
        }

        public BFButton RefreshBfButton;
        public BFButton sortByTimeBtn;
        public BFButton sortByNameBtn;
        public BFButton sortByLengthBtn;

        private string _selectedSort = "LocalSortByTime";

        /// <summary>
        /// Writing goes through selectSort, which stores the key and also highlights its button and
        /// broadcasts it.
        /// </summary>
        private string SelectedSort {
            get { 
                return _selectedSort; 
            }
            set { 
                selectSort(value);
            }
        }

        public void Awake(){
            Instance = this;
        }

        /// <summary>
        /// Resets the refresh label and shows or hides all three sort buttons together.
        /// </summary>
        public void Refsh(bool Clickable){
            RefreshBfButton.text.text = RefreshState.刷新.ToString();
            sortByLengthBtn.transform.gameObject.SetActive(Clickable);
            sortByNameBtn.transform.gameObject.SetActive(Clickable);
            sortByTimeBtn.transform.gameObject.SetActive(Clickable);
            }

        public override void ViewBind ()
        {
	        base.ViewBind ();
	        RegisterAction (typeof(MainLocalCategoryViewAction).Name);
	    }

        private Dictionary<string, BFButton> _sortBtnMap = new Dictionary<string, BFButton>();

        private void selectSort(string sortKey)
        {
            _selectedSort = sortKey;
            foreach(var v in _sortBtnMap.Values)
            {
                v.SetNormal();
            }
            BFButton btn = null;
            // A key missing from the map only stores the key, so no button is highlighted and no
            // notification goes out.
            if(_sortBtnMap.TryGetValue(sortKey, out btn))
            {
                btn.SetSelectable();
                App.Notifier.SendNotification(sortKey);
            }
        }

        private bool _isFirst = true;
        public void OnEnable()
        {
            base.OnEnable();
            // On the first enable the map is still empty at this point, so only the key is stored.
            // Later enables use the map filled at the end of the previous enable.
            if(_isFirst)
            {
                SelectedSort = "LocalSortByTime";
                _isFirst = false;
            }
            else
            {
                selectSort(SelectedSort);
            }
            // Handlers are assigned rather than added, so repeated enables do not stack them.
            RefreshBfButton.onClick = () => {
                RefreshBfButton.text.text = RefreshState.正在刷新.ToString();
                App.Notifier.SendNotification("LocalRefresh");
            };
            sortByTimeBtn.onClick = () => {
                SelectedSort = "LocalSortByTime";
            };
            sortByNameBtn.onClick = () => {
                SelectedSort = "LocalSortByName";
            };
            sortByLengthBtn.onClick = () => {
                SelectedSort = "LocalSortBySize";
            };

            _sortBtnMap.Clear();
            _sortBtnMap.Add("LocalSortByTime", sortByTimeBtn);
            _sortBtnMap.Add("LocalSortByName", sortByNameBtn);
            _sortBtnMap.Add("LocalSortBySize", sortByLengthBtn);
        }
    }
}
