/*
 * Cache settings popup. Opening shows the current cache size and subscribes to the Android
 * clean-cache callback; closing unsubscribes and announces the close. ClearCache, driven by
 * CacheDetailViewAction, asks the data controller to clean. The callback then shows 0B on success
 * or only logs on failure.
 */
using Horizon;
using UnityEngine;
using UnityEngine.UI;
using DorvaRo;
using System.Linq;

namespace DorvaRo
{
	public class CacheDetailView : BaseView
	{
		[SerializeField]
		private Text cacheText;

		[SerializeField]
		private BFSelectablePanel selectablePanel;

		private PlayViewDataController _playViewDataController;

		private void Awake() {
			_playViewDataController = Singleton<PlayViewDataController>.Instance;
			BFSelectablePanel[] panels = gameObject.GetComponentsInChildren<BFSelectablePanel>();

			selectablePanel.lostFocus = delegate () {
				// A null current node counts as focus having left this view.
				bool focusInside = CenterCross.Instance.CurrentNode != null && panels.Any(p => p.name == CenterCross.Instance.CurrentNode.name);
				if (!focusInside) {
					App.Notifier.SendNotification(NotificationKey.FreshFocus);
				}
			};
		}

		#region implemented abstract members of BaseView

		public override void ViewBind()
		{
			base.ViewBind();
			RegisterAction(typeof(CacheDetailViewAction).Name);
		}

		public override void OnOpen()
		{
			base.OnOpen();
			// The handler is added on open and removed on close, so repeated opens do not stack
			// handlers.
			AndroidCallback.Instance.CleanApplicationCacheCallback += CleanApplicationCacheCallback;
			ShowLabel(false);
		}

		public override void OnClose()
		{
			AndroidCallback.Instance.CleanApplicationCacheCallback -= CleanApplicationCacheCallback;
			App.Notifier.SendNotification(NotificationKey.CloseCacheDetailView);
			base.OnClose();
		}

		#endregion

		private void CleanApplicationCacheCallback(bool success)
		{
			if (!success) {
				DebugHelper.Log("CleanApplicationCacheCallback Failed!!");
				return;
			}
			ShowLabel(true);
		}

		public void ClearCache()
		{
			_playViewDataController.ClearCache();
		}

		private void ShowLabel(bool isClear = false)
		{
			// The default false reads the size string from the service; true shows 0B without
			// asking.
			cacheText.text = isClear ? "0B" : _playViewDataController.GetCache();
		}
	}
}
