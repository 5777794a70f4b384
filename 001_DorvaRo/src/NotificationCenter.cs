/*
 * Builds a UIActionRegister in Init, registers its view actions, and exposes it through
 * UIRegister.
 */
using Horizon;
using UnityEngine;
using DorvaRo;

public class NotificationCenter : NotificationManager
{
    private UIActionRegister _uiRegister;
    /// <summary>
    /// Returns null until Init has run.
    /// </summary>
    public override UIActionRegister UIRegister
    {
        get
        {
            return _uiRegister;
        }
    }
	public override void Init()
	{
        base.Init();

        //注册窗口事件处理
        _uiRegister = new UIActionRegister();
        this._uiRegister.RegisterViewActions();
	}
}
