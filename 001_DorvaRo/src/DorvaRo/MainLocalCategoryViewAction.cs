/*
 * Shows or hides the category bar in response to two notifications, whose names
 * ListNotificationString returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class MainLocalCategoryViewAction : BaseViewAction
    {
        private MainLocalCategoryView _view;    
    
        public override void HandleNotification (NotificationData notification) 
        {
	        // The view is refreshed from ViewComponent on every notification when it is present;
	        // otherwise the earlier value stays.
	        if(this.ViewComponent != null) {
		        _view = (MainLocalCategoryView)this.ViewComponent;
	        }

	        switch (notification.Name) {
                case "LocalCatogaryDisable": 
			        {
                        this._view.gameObject.SetActive(false);
			        }
			        break;
                case "LocalCatogaryEnable": 
			        {
                        this._view.gameObject.SetActive(true);
			        }
			        break;
		        default:	
			        break;
	        }
        }
        
        public override List<string> ListNotificationString () 
        {
            return new List<string> {
                "LocalCatogaryDisable",
                "LocalCatogaryEnable",
            };
        }
    }
}
