/*
 * Light settings popup that registers its action and announces CloseLightDetailView on close.
 */
using Horizon;
using UnityEngine;
using UnityEngine.UI;
using DorvaRo;
using System.Linq;

namespace DorvaRo
{
	public class LightDetailView : BaseView
	{
		[SerializeField]
		private BFSelectablePanel selectablePanel;

		private void Awake() {
			BFSelectablePanel[] bfSelectablePanel=gameObject.GetComponentsInChildren<BFSelectablePanel>();

			selectablePanel.lostFocus = delegate () {
				// Sends FreshFocus when focus goes to nothing, or to a node whose name matches
				// none of this view's panels.
				if (CenterCross.Instance.CurrentNode==null || !bfSelectablePanel.Any(p=>p.name==CenterCross.Instance.CurrentNode.name)) {
					App.Notifier.SendNotification(NotificationKey.FreshFocus);
				}
			};
		}

		#region implemented abstract members of BaseView

		public override void ViewBind()
		{
			base.ViewBind();
			RegisterAction(typeof(LightDetailViewAction).Name);
		}
		public override void OnClose ()
		{
			base.OnClose ();
			App.Notifier.SendNotification(NotificationKey.CloseLightDetailView);
		}

		#endregion
       
    }
}
