/*
 * Drives a volume popup whose speaker icon and row of level buttons mirror the volume reported by
 * the shared PlayViewDataController. Start collects the level buttons under _popPanel, and
 * OnEnable fetches the controller and sets the icon. Each push or pop tween first calls
 * FreshImage, which redraws the icon and fills every button whose numeric label is at or below the
 * volume rounded to a multiple of ten.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DorvaRo
{
	public class VolumePopView : PopView
	{
		private int _volume = 0;
		private List<BFButton> _volumeList = null;
		private PlayViewDataController _playViewDataController=null;
		public VolumeItem volumeItem=null;

		protected override void Start ()
		{
			// Built before base.Start so the list exists for FreshImage when a tween runs.
			_volumeList = new List<BFButton>( _popPanel.GetComponentsInChildren<BFButton> ());
			base.Start ();

		}

		void OnEnable ()
		{
			// The controller is fetched once and reused; FreshImage depends on it being set here.
			if (_playViewDataController==null) {
				_playViewDataController=Singleton<PlayViewDataController>.Instance;
			}
			_volume=_playViewDataController.GetVolume();
			if (_volume == 0) {
				GetComponent<BFSwitchComponent> ().SwitchImage ("playerbar_mute");
				}
			else {
				GetComponent<BFSwitchComponent> ().SwitchImage ("playerbar_soundon");
				}
		}



		public override void PopViewTween ()
		{
			
			ChangeRayCast (false);
			FreshImage ();
			base.PopViewTween ();
			
		}

		public override void PushViewTween ()
		{
			ChangeRayCast (false);
			FreshImage ();
			base.PushViewTween ();
			
		}

		public void FreshImage ()
		{
			_volume=_playViewDataController.GetVolume();
			if (_volume == 0) {
				GetComponent<BFSwitchComponent> ().SwitchImage ("playerbar_mute");
			} else {
				GetComponent<BFSwitchComponent> ().SwitchImage ("playerbar_soundon");
			}
			for (int i = 0; i < _volumeList.Count; i++) {
				// Each button's child Text must parse as an integer, or Convert.ToInt32 throws.
				// Volume 34 rounds to 30, so the buttons labelled 10, 20 and 30 fill. Volume 35
				// rounds to 40, because Mathf.RoundToInt sends .5 to the even number.
				if (Convert.ToInt32(_volumeList[i].GetComponentInChildren<Text>().text)<=Round(_volume)) {
					_volumeList [i].fillImage.fillAmount = 1;
					_volumeList [i].FreshFillImage ();
				} else {
					_volumeList [i].fillImage.fillAmount = 0;
					_volumeList [i].FreshFillImage ();
				}
			}
		}

		private int Round (int value)
		{
			return Mathf.RoundToInt (value / 10f) * 10;//保证就是10 20 30 40 50等这种情况 
		}

		public void FreshVolume ()
		{

			for (int i = 0; i < _volumeList.Count; i++) {
				// Empties every button and clears isfillFullAfterExit, regardless of the current
				// volume.
				_volumeList [i].fillImage.fillAmount = 0;
				_volumeList [i].isfillFullAfterExit = false;
				_volumeList [i].FreshFillImage ();
			}
		}


		protected override void PushComplete ()
		{
			base.PushComplete ();
			// Pairs with the ChangeRayCast(false) call made before the tween started.
			ChangeRayCast (true);			

		}

		protected override void PopComplete ()
		{
			base.PopComplete ();
			ChangeRayCast (true);
		}

		private void ChangeRayCast (bool isTrue)
		{
		}




	}
}
