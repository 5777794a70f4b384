using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DorvaRo
{
    /// <summary>
    /// Gaze-selectable panel: a focus node that knows its child panels (items) and the panel it
    /// belongs to (parentPanel). CenterCross sends it pointer enter/exit, which select or deselect
    /// it and run getFocus/lostFocus.
    /// </summary>
    public class BFSelectablePanel : BFFocusNavigation, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Child panels; Awake makes this panel their parentPanel.
        /// </summary>
        public List<BFSelectablePanel> items = new List<BFSelectablePanel>();
        [HideInInspector]
        public BFSelectablePanel parentPanel;
        /// <summary>
        /// While the gaze is on this panel, its parentPanel stays selected (CenterCross sends the
        /// parent no exit and enters it with the child).
        /// </summary>
        public bool isParentKeepSelected = true;
        /// <summary>
        /// Highlight shown while the panel is selected and hidden when it is deselected; null for
        /// none.
        /// </summary>
        public Transform margin;

        /// <summary>
        /// Set by the first Awake; subclasses check it so their setup runs once even when they call
        /// Awake themselves before Unity does.
        /// </summary>
        protected bool _isStart;

        public virtual void Awake()
        {
            _isStart = true;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] != null)
                {
                    items[i].parentPanel = this;
                }
            }
        }

        public new void OnPointerEnter(PointerEventData eventData)
        {
            Select();
            base.OnPointerEnter(eventData);
        }

        public new void OnPointerExit(PointerEventData eventData)
        {
            Deselect();
            base.OnPointerExit(eventData);
        }

        protected virtual void Select()
        {
            isSelected = true;
            if (margin != null)
            {
                margin.gameObject.SetActive(true);
            }
        }

        protected virtual void Deselect()
        {
            isSelected = false;
            if (margin != null)
            {
                margin.gameObject.SetActive(false);
            }
        }
    }
}
