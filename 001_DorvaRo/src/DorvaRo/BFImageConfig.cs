/*
 * Reloads a UI Image's sprite asynchronously from an atlas by its sprite name. InitData records
 * the current sprite name and fill settings, then clears the sprite. On every enable the image is
 * made transparent and ChangeSprite waits each frame for the resource manager. It then requests
 * the sprite from the atlas named by the shared BFImageType, and OnAssetLoaded puts back the saved
 * color, sprite and fill settings. Unless isPopView is set, the Image is registered with
 * GraphicController while enabled.
 */
using Horizon.Resource;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DorvaRo
{
	public class BFImageConfig : MonoBehaviour
	{

        /// <summary>
        /// Static, so it is shared by every instance; changing it affects only loads requested
        /// afterwards.
        /// </summary>
        public static string BFImageType = "style_1";
		private ResMgr _resMgr {
			get {
				return App.ResMgr;
			}
		}

		public bool isPopView = false;
		public string imageName;
		public Image.FillMethod fillMethod;
		public Image.Type imageType;
		public int fillOrigin = 0;
		public float fillAmout;
		private Image _image;

		/// <summary>
		/// Color.clear marks the color as not yet captured: the first OnEnable records the image's
		/// color, and later enables restore that color.
		/// </summary>
		private Color _originalColor = Color.clear;
	
	
		/// <summary>
		/// If the Image has no sprite, nothing is recorded, so imageName and the fill fields keep
		/// their inspector values.
		/// </summary>
		public void InitData() {
			_image = GetComponent<Image>();
			if (_image.sprite != null) {
				imageName = _image.sprite.name;
				fillMethod = _image.fillMethod;
				imageType = _image.type;
				fillOrigin = _image.fillOrigin;
				fillAmout = _image.fillAmount;
				_image.sprite = null;
			}
		}

		public void OnEnable() {
			_image = GetComponent<Image>();
			if (_image != null) {
				if (_originalColor == Color.clear) {
					_originalColor = _image.color;
				} else {
					_image.color = _originalColor;
				}
			}
			StartCoroutine(ChangeSprite ());
			if (GraphicController.instance != null && !isPopView)
				GraphicController.instance.AddImages (_image);
		}
		
		public void OnDisable() {
			if (GraphicController.instance != null && !isPopView)
				GraphicController.instance.RemoveImages (_image);
		}

		public IEnumerator ChangeSprite () {
			// Alpha is set to zero so the image stays invisible until the atlas sprite arrives;
			// OnAssetLoaded or the empty-name branch restores the original color.
			_image.color = new Color (_image.color.r, _image.color.g, _image.color.b, 0f);
			while (_resMgr == null) {
				if(!string.IsNullOrEmpty(imageName))
					_image.color = new Color (_image.color.r, _image.color.g, _image.color.b, 0f);
				yield return null;
			}
			
			if (!string.IsNullOrEmpty(imageName)) {
				// The callback is passed as a method name string, so renaming OnAssetLoaded
				// requires changing this string too.
				StartCoroutine(_resMgr.GetAtlasAsync(imageName, BFImageType, new AtlasLoadListener(this, "OnAssetLoaded"), true));
			} else {
				_image.color = _originalColor;
			}
		}

		private void OnAssetLoaded(string name, UnityEngine.Object spriteAsset, int error)
		{
			_image.color = _originalColor;
			// The error code is not checked; if the asset is not a Sprite, the 'as' cast leaves
			// the sprite null.
			_image.sprite = spriteAsset as Sprite;
			_image.type = imageType;
			_image.fillMethod = fillMethod;
			_image.fillOrigin = fillOrigin;
			_image.fillAmount = fillAmout;
		}
		public void ColorTurnDark(Color c){
			if (_image != null) {
				// Images with zero alpha are skipped, so an image still waiting for its sprite is
				// not made visible; the current alpha is kept.
				if(_image.color.a!=0)
					_image.color=new Color(c.r,c.g,c.b,_image.color.a);
			}
		}
		public void ColorTurnBack ()
		{
			if (_image != null) {
				if(_image.color.a!=0)
				_image.color=_originalColor;
			}
		}
	}
}
