using UnityEngine;
using UnityEngine.UI;

namespace DorvaRo
{
    /// <summary>
    /// Registers this RawImage with GraphicController so it darkens and brightens with the scene,
    /// restoring the authored colour.
    /// </summary>
    public class BFRawImageConfig : MonoBehaviour
    {
        public bool isPopView = false;
        private RawImage _rawImage;

        /// <summary>
        /// Color.clear marks "not captured yet", as in BFImageConfig.
        /// </summary>
        private Color _originalColor = Color.clear;

        public void OnEnable()
        {
            _rawImage = GetComponent<RawImage>();
            if (_rawImage == null)
                return;
            // The first enable records the authored colour; later enables restore it.
            if (_originalColor == Color.clear)
            {
                _originalColor = _rawImage.color;
            }
            else
            {
                _rawImage.color = _originalColor;
            }
            if (GraphicController.instance != null && !isPopView)
                GraphicController.instance.AddRawImages(_rawImage);
        }

        public void OnDisable()
        {
            if (GraphicController.instance != null && !isPopView && _rawImage != null)
                GraphicController.instance.RemoveRawImages(_rawImage);
        }

        /// <summary>
        /// Keeps the alpha, so a hidden image stays hidden.
        /// </summary>
        public void ColorTurnDark(Color c)
        {
            if (_rawImage != null)
            {
                _rawImage.color = new Color(c.r, c.g, c.b, _rawImage.color.a);
            }
        }

        public void ColorTurnBack()
        {
            if (_rawImage != null)
            {
                _rawImage.color = _originalColor;
            }
        }
    }
}
