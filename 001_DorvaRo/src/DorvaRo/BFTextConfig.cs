/*
 * Replaces a Text's font at runtime with one loaded through the resource manager. The font name is
 * kept in text, and InitData records the current font's name and clears the font. On enable, a
 * coroutine waits for the manager, then loads the prefab named text plus ".prefab" and takes the
 * font from its BFFont component. Loaded fonts are cached in a shared table. The component also
 * registers the Text with GraphicController for dimming and remembers the original colour for
 * restoring.
 */
using System.Collections;
using System.Collections.Generic;
using Horizon.Resource;
using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    public class BFTextConfig : MonoBehaviour
    {
        public string text;

        /// <summary>
        /// A static cache shared by all instances, keyed by prefab name, so each font is loaded
        /// once and reused afterwards.
        /// </summary>
        private static Dictionary<string, Font> _fontDic = new Dictionary<string, Font>();
        private Horizon.Resource.ResMgr _resMgr { get { return App.ResMgr; } }
        /// <summary>
        /// Stores the assigned font's name, or a default name when there is none, then clears the
        /// font so it is loaded later by name.
        /// </summary>
        public void InitData()
        {
            _textT = GetComponent<Text>();
            if (_textT != null)
            {
                if (_textT.font != null)
                {
                    text = _textT.font.name;
                }
                else 
                {
                    text = "fzcy_GBK";
                }
                _textT.font = null;
            }
        }
        private Text _textT;
        public  bool isPopView = false;
        private Color _originalColor;
        public void OnEnable()
        {
            _textT = GetComponent<Text>();
            // Started before the null check below, and ChangeSprite reads _textT without checking
            // it.
            StartCoroutine(ChangeSprite());

            if (GraphicController.instance != null && !isPopView)
            {
                GraphicController.instance.AddTexts(_textT);
            }
            if (_textT != null)
            {
                // Color.clear marks "not captured yet": the first enable records the colour and
                // later enables restore it. A text whose real colour is clear is re-captured every
                // time.
                if (_originalColor == Color.clear)
                {
                    _originalColor = _textT.color;
                }
                else
                {
                    _textT.color = _originalColor;
                }
                
            }


        }

        public void OnDisable()
        {
            if (GraphicController.instance != null && !isPopView)
            {
                GraphicController.instance.RemoveTexts(_textT);
            }
        }

        public IEnumerator ChangeSprite()
        {
            // While the manager is missing, the text is hidden if there is a font name to load.
            while (_resMgr == null)
            {
                if (!string.IsNullOrEmpty(text))
                {
                   _textT.enabled = false;
                }
                yield return null;
            }
            while (_resMgr.IsReady == false)
            {
                yield return null;
            }
            _textT.enabled = true;
            if(!string.IsNullOrEmpty(text))
            {
                if (text == "Arial")
                {
                    text = "fzcy_GBK";
                }
                string name = text + ".prefab";
                // On a cache miss the text stays visible with its current font until the load
                // finishes. Two instances missing the same font each start a load, and the later
                // result is not added again.
                if (!_fontDic.ContainsKey(name))
                {
                    _resMgr.GetAssetAsync(name, new AssetLoadListener(this, "OnAssetLoaded"));
                }
                else
                {
                    _textT.font = _fontDic[name];
                    _textT.enabled = true;
                }
            }
            else
            {
                _textT.enabled = true;
            }
        }

        /// <summary>
        /// Takes the font from the BFFont component on the loaded prefab, redraws the text, and
        /// caches the font under the name the callback reports.
        /// </summary>
        private void OnAssetLoaded(string name, AssetRef asset, int error)
        {
            var go = asset.Asset as GameObject;
            var bfFont = go.GetComponent<BFFont>();
            _textT.font = bfFont.font;
            _textT.enabled = true;
            _textT.SetAllDirty();
            if (!_fontDic.ContainsKey(name))
            {
                _fontDic.Add(name, bfFont.font);
            }
        }

        public void ColorTurnDark(Color c)
        {
            if(_textT != null)
            {
                _textT.color = c;
            }
        }

        /// <summary>
        /// Restores the colour captured on first enable, undoing ColorTurnDark.
        /// </summary>
        public void ColorTurnBack()
        {
            if (_textT != null)
            {
                _textT.color = _originalColor;
            }
        }
    }
}
