// Stand-in for the Unity engine (UnityEngine.UI.Mask): clips children to this object's graphic; only its settings are kept.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UnityEngine.EventSystems.UIBehaviour
    {
        private bool _showMaskGraphic = true;

        public bool showMaskGraphic
        {
            get { return _showMaskGraphic; }
            set { _showMaskGraphic = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
