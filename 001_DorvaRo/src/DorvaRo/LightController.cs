/*
 * Brightness selector built from numbered buttons. LightController fills every child button whose
 * label number is at or below the chosen brightness and empties the rest. LightControllerItem
 * calls it with its own label value when clicked. The stored brightness is read and shown on load
 * and again on each enable.
 */
using System;
using System.Collections.Generic;
using Horizon;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DorvaRo;

namespace DorvaRo
{
	public class LightController :BaseItemView
	{
		protected SettingDataController _settingDataController;


		protected override void OnLoad ()
		{
			_settingDataController = Singleton<SettingDataController>.Instance;
			FreshBrightness (_settingDataController.GetBrightness());
		}

		protected override void OnLEnable (){
			base.OnLEnable ();
			_settingDataController = Singleton<SettingDataController>.Instance;
			FreshBrightness (_settingDataController.GetBrightness());
		}

		private List<BFButton> _lightList;
		public void FreshBrightness(int brightness)
		{
			// The list is rebuilt on each call, so buttons added later are picked up. Every
			// child's Text must hold an integer, or Convert throws.
			_lightList=new List<BFButton>(this.transform.GetComponentsInChildren<BFButton>());
			for (int i = 0; i < _lightList.Count; i++) {
				// Example: with buttons labelled 10 to 100 and a brightness of 30, the buttons 10,
				// 20 and 30 are filled.
				if (Convert.ToInt32(_lightList[i].GetComponentInChildren<Text>().text) <= brightness) {
					_lightList[i].isfillFullAfterExit=true;
					_lightList[i].fillImage.fillAmount=1;
					_lightList[i].fillImage.GetComponent<BFImageConfig>().fillAmout=1;
					_lightList[i].FreshFillImage();
				} else {
					_lightList[i].isfillFullAfterExit=false;
					_lightList[i].fillImage.fillAmount=0;
					_lightList[i].fillImage.GetComponent<BFImageConfig>().fillAmout=0;
					_lightList[i].FreshFillImage();
				}
			}
			if (_text) {
				// The shown value rounds down to a multiple of ten, so 47 shows 40. The brightness
				// is saved only when the label field is assigned.
				_text.text=(brightness/10*10).ToString();
				_settingDataController.SetBrightness (brightness);
			}
		}

		[SerializeField]
		private Text _text;
	}

}

namespace DorvaRo
{
	public class LightControllerItem :BaseItemView
	{
		protected BFButton _itemButton;
		protected Transform _parentTransform;

		protected override void OnLoad ()
		{
			_parentTransform=transform.parent.GetComponent<Transform>();
			_itemButton = transform.GetComponent<BFButton>();
			_itemButton.onClick = delegate {
				Show();
			};
		}

		protected override void Show ()
		{
			// The parent must carry a LightController. The item's own label text is the brightness
			// passed on.
			_parentTransform.GetComponent<LightController>().FreshBrightness(Convert.ToInt32(_itemButton .GetComponentInChildren<Text>().text));
		}
	}
}
