/*
 * Expandable panel driven by its own BFButton. Start wires a click to PopViewTween, which grows
 * the panel's sizeDelta to _endPos, and focus loss to PushViewTween, which shrinks it to
 * _startPos. Each tween animates a local Vector2 with DOTween and copies it into sizeDelta on
 * every update. IsDo reads true from the start of a tween until its completion callback. Reset
 * skips animation and zeroes one axis at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace DorvaRo
{
    public class PopView : MonoBehaviour
    {
        [SerializeField]
        protected BFSelectablePanel _popPanel;
        [SerializeField]
        protected PopTypeEnum popTypeEnum;
        protected RectTransform _popRectTransform;
        /// <summary>
        /// With the defaults (120,120) and (120,0), opening and closing change only the height.
        /// </summary>
        [SerializeField]
        public Vector2 _endPos = new Vector2(120, 120);
        [SerializeField]
        protected Vector2 _startPos = new Vector2(120, 0);
        [SerializeField]
        protected float _tweenTime = 0.5f;
        protected BFButton _popBtn;
        public BFButton _lastButton;
        private Tweener t;
        private bool isDo = false;
        protected virtual void Start()
        {
            _popBtn = transform.GetComponent<BFButton>();
            _popRectTransform = _popPanel.GetComponent<RectTransform>();
            // The last BFButton under the panel in hierarchy order.
            _lastButton = _popPanel.GetComponentsInChildren<BFButton>()[_popPanel.GetComponentsInChildren<BFButton>().Length - 1];
            _popBtn.onClick = () =>
            {
                // Opens unless the button carries a DefinitionComponent while
                // PlayViewDataController.IsClick is false.
                if (_popBtn.GetComponent<DefinitionComponent>() == null
                     || (_popBtn.GetComponent<DefinitionComponent>() != null && Singleton<PlayViewDataController>.Instance.IsClick))
                {
                    PopViewTween();
                }
            };
            _popBtn.lostFocus = () =>
            {
                PushViewTween();
            };
        }
        /// <summary>
        /// 弹出
        /// </summary>
        public virtual void PopViewTween()
        {
            isDo = true;

            // The tween starts from the current size and lasts _tweenTime, whatever the distance
            // to travel.
            Vector2 vector2 = _popRectTransform.sizeDelta;
            t = DOTween.To(() => vector2, r => vector2 = r, _endPos, _tweenTime);
            t.OnUpdate(() => { UpdateTween(vector2); });
            t.OnComplete(PopComplete);
        }
        protected virtual void PopComplete()
        {
            isDo = false;
        }
        private void UpdateTween(Vector2 v2)
        {
            _popRectTransform.sizeDelta = v2;
        }
        public bool IsDo
        {
            get
            {
                return isDo;
            }
        }
        /// <summary>
        /// 相应
        /// </summary>
        public virtual void PushViewTween()
        {
            isDo = true;
            Vector2 vector2 = _popRectTransform.sizeDelta;
            t = DOTween.To(() => vector2, r => vector2 = r, _startPos, _tweenTime);
            t.OnUpdate(() => { UpdateTween(vector2); });
            t.OnComplete(PushComplete);
        }
        protected virtual void PushComplete()
        {
            isDo = false;
        }

        /// <summary>
        ///重置
        /// </summary>
        public void Reset()
        {
            // Vertical panels lose their height and others lose their width; a vertical panel at
            // (120,80) becomes (120,0). Nothing happens before Start has set _popRectTransform.
            if (_popRectTransform)
            {
                if (popTypeEnum == PopTypeEnum.Vertical)
                {
                    _popRectTransform.sizeDelta = new Vector2(_popRectTransform.sizeDelta.x, 0);
                }
                else
                {
                    _popRectTransform.sizeDelta = new Vector2(0, _popRectTransform.sizeDelta.y);
                }
            }
        }
    }
}
