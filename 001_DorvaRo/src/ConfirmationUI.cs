/*
 * Confirmation popup that dims the scene while open and brightens it on close, using
 * BasePopupView's button wiring.
 */
using System;
using DorvaRo;
public class ConfirmationUI : BasePopupView
{
    bool _isAwake;
    public ConfirmationUI() { }
    public void Awake()
    {
        // Guarded so OnStart's button wiring runs once, whether Unity's Awake or SetParameters
        // comes first.
        if (_isAwake) return;
        _isAwake = true;
        Init();
    }

	public void Init(bool isAnimShow = true, bool isShowBlock = true)
	{
		OnStart();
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
	public void SetParameters(string title, string subtitle, PopupView_Type popupType, string okLabel, string cancelLabel, Horizon.Action<CALLBACK_BUTTON, object> callback, bool isBlockerEvent = true, float rootYPos = 0)
	{
		// Makes sure OnStart has found the OK and Cancel buttons before the base call lays them
		// out.
		Awake();
        base.SetParameters(title, subtitle, popupType, okLabel, cancelLabel, callback, isBlockerEvent, rootYPos);
	}
}
