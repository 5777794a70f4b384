/*
 * Base for modal popups that show a title, a message and OK/Cancel/Close buttons, and report
 * through a callback which button closed them. OnStart must run first: it finds the OKBtn,
 * CancelBtn and optional CloseBtn children and wires their clicks, and SetParameters later
 * dereferences the OK and Cancel buttons. SetParameters fills the texts, stores the callback and
 * optional parameter, lays out one or two buttons and sets the popup's vertical position. Each
 * close route sets _pressButton, invokes the callback if one is set, and asks App.UIMgr to close
 * the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Util = Horizon.Util;
using DorvaRo;

/// <summary>
/// 弹出页面，带入点击事件
/// </summary>
public abstract class BasePopupView : BaseView
{
	/// <summary>
	/// Button reported to the callback: OK and CANCEL come from the two main buttons and CLOSE from
	/// the optional close button; BUY_GOLD is not set anywhere in this class.
	/// </summary>
	public enum CALLBACK_BUTTON
	{
		OK = 0,
		CANCEL,
		CLOSE,
		BUY_GOLD,
	}

	/// <summary>
	/// OK shows a single centred OK button; OK_CANCEL shows both buttons side by side.
	/// </summary>
	public enum PopupView_Type
	{
		OK = 0,
		OK_CANCEL,
	}

	/// <summary>
	/// Receives the pressed button and _callBackParam when OK or Cancel closes the popup; the close
	/// button passes null as the parameter instead.
	/// </summary>
	public Horizon.Action<CALLBACK_BUTTON, object> _callBackEvent;
	public BFButton _okBtn;
	public BFButton _cancelBtn;
	public BFButton _CloseBtn;

	protected CALLBACK_BUTTON _pressButton;
	protected object _callBackParam = null;
	protected PopupView_Type _popupViewType;
	/// <summary>
	/// When false, OnCloseBlock ignores clicks on the blocker behind the popup.
	/// </summary>
	protected bool _isBlockerEventEnable = true;
	List<Selectable> _lastResetAllSelectables = null;


	public virtual void OnStart()
	{
		_okBtn = Util.GetObjectExactMatch(this.gameObject, "OKBtn").GetComponent<BFButton>();
		_cancelBtn = Util.GetObjectExactMatch(this.gameObject, "CancelBtn").GetComponent<BFButton>();
		// The close button is optional, so its object is null-checked before the component is
		// fetched, unlike OK and Cancel.
		GameObject closeBtnGo = Util.GetObjectExactMatch(this.gameObject, "CloseBtn");
		if (closeBtnGo != null)
		{
			_CloseBtn = closeBtnGo.GetComponent<BFButton>();
		}

		if (_okBtn != null)
		{
			_okBtn.onClick = () => { ClickOkBtn(_okBtn); };
		}

		if (_cancelBtn != null)
		{
			_cancelBtn.onClick = () => { ClickCloseBtn(_cancelBtn); };
		}

		if (_CloseBtn != null)
		{
			// The close button bypasses OnCloseCancel and invokes the callback itself with CLOSE
			// and a null parameter, then closes the popup.
			_CloseBtn.onClick = () =>
			{
				_pressButton = CALLBACK_BUTTON.CLOSE;
				if (_callBackEvent != null)
				{
					_callBackEvent.Invoke(_pressButton, null);
				}

				ResetBackSelectable();

                App.UIMgr.ClosePopup();
			};
		}
	}

	public void ResettNotContainSelectable(List<Selectable> inSelectables)
	{
	}

	public void ResetBackSelectable()
	{
	}

	public override void OnClose()
	{
		base.OnClose();
		// Closing by this route counts as a cancel for anything that reads _pressButton
		// afterwards.
		_pressButton = CALLBACK_BUTTON.CANCEL;
		ResetBackSelectable();
		
        App.UIMgr.ClosePopup();
	}

	/// <summary>
	/// 按下OK按钮事件
	/// </summary>
	/// <param name="btn"></param>
	public void ClickOkBtn(BFButton btn)
	{
		_pressButton = CALLBACK_BUTTON.OK;
		OnCloseOk();
	}

	/// <summary>
	/// 按下Cancel按钮事件
	/// </summary>
	/// <param name="btn"></param>
	public void ClickCloseBtn(BFButton btn)
	{
		_pressButton = CALLBACK_BUTTON.CANCEL;
		OnCloseCancel();
	}

	/// <summary>
	/// Stores the extra parameter that OK and Cancel pass back to the callback, then delegates; the
	/// shorter overload does not touch _callBackParam, so a value from an earlier call stays in
	/// place.
	/// </summary>
	protected virtual void SetParameters(string title, string content, PopupView_Type popupType, string okLabel, string cancelLabel,
		 Horizon.Action<CALLBACK_BUTTON, object> callback, object callBackParam, bool isBlockerEvent = true, float rootYPos = 0)
	{
		_callBackParam = callBackParam;
		SetParameters(title, content, popupType, okLabel, cancelLabel, callback, isBlockerEvent, rootYPos);
	}

	protected virtual void SetParameters(string title, string content, PopupView_Type popupType, string okLabel, string cancelLabel,
		 Horizon.Action<CALLBACK_BUTTON, object> callback, bool isBlockerEvent = true, float rootYPos = 0)
	{

		_popupViewType = popupType;
		_callBackEvent = callback;

		// Null strings become empty so that each label is always assigned a string.
		if (title == null) { title = string.Empty; }
		if (content == null) { content = string.Empty; }
		if (okLabel == null) { okLabel = string.Empty; }
		if (cancelLabel == null) { cancelLabel = string.Empty; }

		// Each label is optional: a missing child object is simply skipped.
		GameObject titleText = Util.GetObjectExactMatch(this.gameObject, "TitleText");
		if (titleText != null)
		{
			titleText.GetComponent<Text>().text = title;
		}
		GameObject contentText = Util.GetObjectExactMatch(this.gameObject, "ContentText");
		if (contentText != null)
		{
			contentText.GetComponent<Text>().text = content;
		}
		GameObject okText = Util.GetObjectExactMatch(this.gameObject, "OkText");
		if (okText != null)
		{
			okText.GetComponent<Text>().text = okLabel;
		}
		GameObject cancelText = Util.GetObjectExactMatch(this.gameObject, "CancelText");
		if (cancelText != null)
		{
			cancelText.GetComponent<Text>().text = cancelLabel;
		}

		// Collects the popup's own buttons (Cancel, OK, and Close when it has a Selectable) and
		// passes them to ResettNotContainSelectable.
		List<Selectable> cancelSelectables = new List<Selectable>();
		cancelSelectables.Add(_cancelBtn.GetComponent<Selectable>());
		cancelSelectables.Add(_okBtn.GetComponent<Selectable>());
		if (_CloseBtn != null)
		{
			var closeSelectable = _CloseBtn.GetComponent<Selectable>();
			if (closeSelectable != null)
			{
				cancelSelectables.Add(closeSelectable);
			}
		}
		ResettNotContainSelectable(cancelSelectables);


		//set OK,Cancel Button
		if (popupType == PopupView_Type.OK)
		{
			// Single-button layout: Cancel is hidden and OK is centred at x = 0, keeping its y and
			// z.
			_cancelBtn.gameObject.SetActive(false);
			_okBtn.gameObject.transform.localPosition = new Vector3(0, _okBtn.gameObject.transform.localPosition.y, _okBtn.gameObject.transform.localPosition.z);
		}
		else
		{
			// Two-button layout: both are shown, with OK at x = -150 and Cancel at x = 114.
			_cancelBtn.gameObject.SetActive(true);
			_okBtn.gameObject.SetActive(true);
			_okBtn.gameObject.transform.localPosition = new Vector3(-150, _okBtn.gameObject.transform.localPosition.y, _okBtn.gameObject.transform.localPosition.z);
			_cancelBtn.gameObject.transform.localPosition = new Vector3(114, _cancelBtn.gameObject.transform.localPosition.y, _cancelBtn.gameObject.transform.localPosition.z);
		}

		//当位置全部偏移时，调整位置
		Vector3 rootPos = this.gameObject.GetComponent<RectTransform>().localPosition;
        Debug.LogError(rootYPos);
		// Only y changes: the popup root moves to rootYPos, so the default 0 puts it at its
		// parent's vertical origin while x and z stay.
		this.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(rootPos.x, rootYPos, rootPos.z);

		_isBlockerEventEnable = isBlockerEvent;
	}

	//弹出界面屏蔽响应事件处理
	public void OnCloseBlock()
	{
		// A blocker click is handled exactly like pressing Cancel.
		if (_isBlockerEventEnable)
		{
			ClickCloseBtn(null);
		}
	}

	/// <summary>
	/// OK path: callback first, then ResetBackSelectable, then the popup is closed.
	/// </summary>
	protected virtual void OnCloseOk()
	{
		if (_callBackEvent != null)
		{
			_callBackEvent(_pressButton, _callBackParam);
		}
		ResetBackSelectable();
        App.UIMgr.ClosePopup();
	}

	/// <summary>
	/// Cancel path: the callback gets CANCEL and _callBackParam before the popup is closed.
	/// </summary>
	protected virtual void OnCloseCancel()
	{
		if (_callBackEvent != null)
		{
			_callBackEvent(_pressButton, _callBackParam);
		}

        App.UIMgr.ClosePopup();
	 
	}
	/// <summary>
	/// Unity calls this when the object is disabled; it leaves _pressButton at CANCEL.
	/// </summary>
	public void OnDisable()
	{
		_pressButton = CALLBACK_BUTTON.CANCEL;
		this.ResetBackSelectable();
	 
	}
}
