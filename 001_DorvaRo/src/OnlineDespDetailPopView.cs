/*
 * A modal popup that shows a title and a long description, opened by the
 * OpenOnlineDespDetailPopView notification that the detail and topic views send with a title and a
 * description. OnlineDetailPopCommonAction opens the popup, calls Init to find its child widgets
 * once, then calls SetParameters to fill the texts and keep the notification's callback. The close
 * button closes the popup and then runs that callback with null. Opening darkens the scene through
 * GraphicController, and closing brightens it.
 */
using System;
using System.Collections.Generic;
using DorvaRo;
using CurvedUI;
using DG.Tweening;
using Horizon;
using UnityEngine;
using UnityEngine.UI;


public class OnlineDespDetailPopView : BaseView
{
    private Text _TitleText;
    private Text _ContentText;
    
    private BFButton _CloseBtn;
    
    private Image _BgImage;
    /// <summary>
    /// Taken from the same BgImage child as _BgImage.
    /// </summary>
    private CurvedUIVertexEffect _BgImageEffect;

    private System.Action<object> _closeCallback = null;

    private bool _isInit;
    public OnlineDespDetailPopView() { }

    /// <summary>
    /// Must run before SetParameters; until then the text fields are null and SetParameters skips
    /// them.
    /// </summary>
    public void Init()
    {
        if (_isInit == true)
        {
            return;
        }
        _isInit = true;
         _TitleText = this.GetChildWight<Text>("TitleText", gameObject);
        _ContentText = this.GetChildWight<Text>("ContentText", gameObject);
        
       

        _CloseBtn = this.GetChildWight<BFButton>("CloseBtn", gameObject);
        _BgImage = this.GetChildWight<Image>("BgImage", gameObject);
        _BgImageEffect = this.GetChildWight<CurvedUIVertexEffect>("BgImage", gameObject);


        if (_CloseBtn != null)
        {
            _CloseBtn.onClick = () =>
            {
                App.UIMgr.ClosePopup();
                if (_closeCallback != null)
                {
                    _closeCallback(null);
                }
            };
        }
    }

    public void Update()
    {
        // Marks the curved vertex effect dirty on every frame while the background has a sprite.
        if (_BgImage != null && _BgImage.sprite != null && _BgImageEffect != null)
        {
            _BgImageEffect.SetDirty();
        }
    }


    public void SetParameters(string titleText, string contentText, System.Action<object> closeCallback, bool isBlockerEvent = true)
    {

        if (_TitleText != null)
        {
            _TitleText.text = titleText;
        }
        if (_ContentText != null)
        {
            _ContentText.text = contentText;
        }
        
        // Replaced on every call; the close button reads it at click time.
        _closeCallback = closeCallback;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        GraphicController.instance.TurnDark();
    }

    public override void OnClose()
    {
        base.OnClose();
        GraphicController.instance.TurnBright();
    }
    public void TurnBright()
    {
        GraphicController.instance.TurnBright();
    }
}

public class OnlineDetailPopCommonAction : BaseViewAction
{
    public OnlineDetailPopCommonAction() { }

    public override void HandleNotification(NotificationData notification)
    {

        switch (notification.Name)
        {
            case CONSTANT.OpenOnlineDespDetailPopView:
                
                // Data must be an object array with the title at 0 and the description at 1; a
                // shorter array logs an error and opens nothing.
                if (notification.IsDataNullOrEmpty() == true)
                {
                    return;
                }
                if (((object[])notification.Data).Length < 2)
                {
                    UnityEngine.Debug.LogError("Parameter need length more than 2");
                    return;
                }

                var viewInfo = App.UIMgr.OpenPopup("OnlineDespDetailPopView");
                var comp = viewInfo.viewPanel.GetComponent<OnlineDespDetailPopView>();
                comp.Init();
                // The notification's Callback becomes the close callback; a null callback means
                // closing runs nothing more.
                comp.SetParameters((string)((object[])notification.Data)[0], ((string)((object[])notification.Data)[1]),(System.Action<object>)notification.Callback,true);
                break;

        }
    }

    public override List<string> ListNotificationString()
    {
        return new List<string>()
        {
            CONSTANT.OpenOnlineDespDetailPopView,
        };
    }
}
