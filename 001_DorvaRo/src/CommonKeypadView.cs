/*
 * Hosts the shared 3D keypad. Binding registers the keypad action and finds the keypad panel.
 * SetRegisterInputField then points that keypad at a caller's input field and text, and turns
 * input on.
 */
using Horizon;
using UnityEngine.UI;
using UnityEngine;
public class CommonKeypadView : BaseView
{
	#region variable
	private Horizon.BFKeypad3D _keypad;
	/// <summary>
	/// Static, so one engine is shared by every instance of this view. The null check keeps the
	/// dictionary load from starting again on later binds.
	/// </summary>
	private static SougouMgr _sougouMgr;
	public Horizon.BFKeypad3D KeyPad 
	{
		get { return _keypad;}
	}
	#endregion

	#region implemented abstract members of BaseView

	public override void ViewBind()
	{
		base.ViewBind ();
		RegisterAction (typeof(CommonKeypadViewAction).Name);

		_keypad=GetChildWight<Horizon.BFKeypad3D>("CommonKeyPadPanel",gameObject);

		// The keypad asks the pinyin engine for words on mobile: started once, on the first bind.
		if (_sougouMgr == null && Application.isMobilePlatform) {
			_sougouMgr = new SougouMgr ();
			StartCoroutine (_sougouMgr.CopyStreamingAssetAndLoad ("Dict", () => {}));
		}
	}

	#endregion

	/// <summary>
	/// ViewBind must have run first, or _keypad is still null. Input is turned on only after both
	/// targets are assigned.
	/// </summary>
	public void SetRegisterInputField(Horizon.InputField3D inputField,Text  registerInputText){
		_keypad.m_RegisterInputField=inputField;
		_keypad.m_RegisterInputText=registerInputText;
		_keypad.SetInputActive ();
	}
}
