using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
	/// <summary>
	/// The home header (persistent view "MainHeadView"): one button per top nav entry, taken from
	/// this transform's children in hierarchy order. A click highlights the entry and opens its
	/// page: the local page for client content (type -1), the recommend page for the recommend
	/// channel, the market page for app navs and the video page for other channels.
	/// </summary>
	public class HomeHeadView : BaseView
	{
		/// <summary>
		/// Nav id meaning "no entry asked for" (HomeHeadViewAction).
		/// </summary>
		private const string NO_NAV_ID = "-1000";

		private readonly List<BFButton> _contentItems = new List<BFButton>();
		private HeadNavItemData[] _navDatas = new HeadNavItemData[0];
		private string _selectedNavId;
		private bool _isStart;

		public override void ViewBind()
		{
			base.ViewBind();
			RegisterAction(typeof(HomeHeadViewAction).Name);
		}

		/// <summary>
		/// Collects the nav buttons once; can be called before Unity runs it.
		/// </summary>
		public void Start()
		{
			if (_isStart)
				return;
			_isStart = true;
			foreach (Transform t in transform)
			{
				BFButton btn = t.GetComponent<BFButton>();
				if (btn != null)
				{
					_contentItems.Add(btn);
				}
			}
		}

		/// <summary>
		/// Fills the buttons from the nav reply and highlights navId. With no nav id asked for, the
		/// last highlighted entry stays; when no page is open yet, the highlighted (else the first)
		/// entry's page is opened.
		/// </summary>
		public void SetContent(HeadNavVO vo, string navId)
		{
			Start();
			if (vo == null || vo.data == null || vo.data.top_nav == null)
			{
				Debug.LogError("HomeHeadView.SetContent: no nav data");
				return;
			}

			_navDatas = vo.data.top_nav;
			for (int i = 0; i < _contentItems.Count; i++)
			{
				BFButton btn = _contentItems[i];
				if (i >= _navDatas.Length)
				{
					if (btn.gameObject.activeSelf)
					{
						btn.gameObject.SetActive(false);
					}
					continue;
				}
				if (!btn.gameObject.activeSelf)
				{
					btn.gameObject.SetActive(true);
				}
				HeadNavItemData itemData = _navDatas[i];
				btn.Data = itemData;
				btn.onClick = () => OpenNav(itemData);
				SetLabel(btn.gameObject, "Text", itemData.title);
			}
			if (_navDatas.Length > _contentItems.Count)
			{
				Debug.LogError("HomeHeadView: " + _navDatas.Length + " nav entries, only " + _contentItems.Count + " buttons");
			}

			if (!string.IsNullOrEmpty(navId) && navId != NO_NAV_ID)
			{
				_selectedNavId = navId;
			}
			SetSelectNav(_selectedNavId);

			if (App.UIMgr.GetTopStackView() == null)
			{
				int index = IndexOfNav(_selectedNavId);
				if (index < 0 && VisibleCount() > 0)
				{
					index = 0;
				}
				if (index >= 0)
				{
					OpenNav(_navDatas[index]);
				}
			}
		}

		/// <summary>
		/// Highlights the entry whose nav_id is navId and sets the others back to normal; the id is
		/// kept for content that arrives later.
		/// </summary>
		public void SetSelectNav(string navId)
		{
			Start();
			_selectedNavId = navId;
			int index = IndexOfNav(navId);
			for (int i = 0; i < _contentItems.Count; i++)
			{
				if (i == index)
				{
					_contentItems[i].SetSelectable();
				}
				else
				{
					_contentItems[i].SetNormal();
				}
			}
		}

		/// <summary>
		/// Opens the entry left (-1) or right (1) of the highlighted one; nothing past either end.
		/// </summary>
		public void ClickBtnByDirection(int direction)
		{
			Start();
			int count = VisibleCount();
			if (count == 0)
				return;
			int index = IndexOfNav(_selectedNavId);
			int next = index < 0 ? 0 : index + (direction < 0 ? -1 : 1);
			if (next < 0 || next >= count)
				return;
			OpenNav(_navDatas[next]);
		}

		private void OpenNav(HeadNavItemData itemData)
		{
			SetSelectNav(itemData.nav_id);
			int type;
			int.TryParse(itemData.type, out type);
			int subtype;
			if (!int.TryParse(itemData.subtype, out subtype))
			{
				subtype = -1;
			}

			if (type == (int)GlobalContentype.ClientContent)
			{
				App.Notifier.SendNotification("OpenHomeLocalView", itemData, 1);
			}
			else if (type == (int)GlobalContentype.Channel && subtype == (int)GlobalContentSubtype.Remommandtype)
			{
				App.Notifier.SendNotification("OpenRecommandView", itemData);
			}
			else if (itemData.url != null && itemData.url.nav != null && itemData.url.nav.Contains("app"))
			{
				App.Notifier.SendNotification("OpenHomeMarketView", itemData);
			}
			else
			{
				App.Notifier.SendNotification("OpenHomeVideoView", itemData);
			}
		}

		private int VisibleCount()
		{
			return Mathf.Min(_navDatas.Length, _contentItems.Count);
		}

		private int IndexOfNav(string navId)
		{
			if (string.IsNullOrEmpty(navId))
				return -1;
			int count = VisibleCount();
			for (int i = 0; i < count; i++)
			{
				if (_navDatas[i].nav_id == navId)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
