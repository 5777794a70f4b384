/*
 * Note editor. On enable, the text is loaded from PlayerPrefs and the shared keypad opens on the
 * next frame. Edit reopens the keypad, Save hides it and stores the text, and Close hides both the
 * view and the keypad. Start wires the buttons once behind a flag and is called from ViewBind,
 * OnEnable and SetContent, so whichever runs first does the setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Horizon;
using UnityEngine;
using UnityEngine.UI;
using DorvaRo;

public class NoteView : BaseView
{
	public const string NotePersistKey="NotePersistKey";
	private BFButton _EditBtn;
	private BFButton _SaveBtn;
	private BFButton _CloseBtn;
	private InputField3D _inputField;
	private Text _ContentText;
	private bool _isStart = false;


	#region implemented abstract members of BaseView
	public override void ViewBind()
	{
		base.ViewBind();
		

		RegisterAction(typeof(NoteViewAction).Name);
		Start ();
	}

	public void Start() {
		if (_isStart) {
			return;
		}
		_isStart = true;
		_EditBtn=GetChildWight<BFButton>("EditBtn");
		_SaveBtn=GetChildWight<BFButton>("SaveBtn");
		_SaveBtn.gameObject.SetActive (false);
		_CloseBtn=GetChildWight<BFButton>("CloseBtn");
		_inputField=GetChildWight<InputField3D>("InputField");
		_ContentText=GetChildWight<Text>("ContentText");
		_EditBtn.onClick = delegate() {
			_EditBtn.gameObject.SetActive (false);
			_SaveBtn.gameObject.SetActive (true);
			_SaveBtn.SetDisable();
			// The button just shown is disabled and re-enabled after one second, so a quick second
			// tap cannot hit it right away.
			StartCoroutine(WaitButtonInterable(_SaveBtn));
			App.Notifier.SendNotification (NotificationKey.OpenCommonKeypad, _inputField,_ContentText);
		};

		_CloseBtn.onClick = delegate() {
			App.UIMgr.CloseView();
			App.UIMgr.HidePersistentView("KeypadView");
		};

		_SaveBtn.onClick = delegate() {
			_EditBtn.gameObject.SetActive (true);
			_EditBtn.SetDisable();
			_SaveBtn.gameObject.SetActive (false);
			App.UIMgr.HidePersistentView("KeypadView");
			StartCoroutine(WaitButtonInterable(_EditBtn));
			// Text longer than 350 characters is cleared, so an empty note is saved instead.
			if (_ContentText.text.Length>350) {
				_ContentText.text=string.Empty;
			}
			// The coloured cursor markup is stripped before saving.
			PlayerPrefs.SetString(NotePersistKey,_ContentText.text.Replace("<color=#727272FF>|</color>",string.Empty));
		};
	}


	public IEnumerator WaitButtonInterable(BFButton btn){
		yield return new WaitForSeconds (1);
		btn.SetNormal ();
	}
	#endregion

	public void OnEnable(){ 
		Start ();
		_ContentText.text=PlayerPrefs.GetString(NotePersistKey);
		// Opens in edit mode, with Save visible and Edit hidden.
		_SaveBtn.gameObject.SetActive (true);
		_EditBtn.gameObject.SetActive (false);
		// Waits one frame before sending OpenCommonKeypad with the input field and text.
		StartCoroutine(WaitFor());
	}

	public IEnumerator WaitFor(){
		yield return null;
		App.Notifier.SendNotification (NotificationKey.OpenCommonKeypad, _inputField,_ContentText);
	}
	public void SetContent(){
		Start ();
	}
}
