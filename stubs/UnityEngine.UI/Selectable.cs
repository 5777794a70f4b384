// Stand-in for the Unity engine (UnityEngine.UI.Selectable): a UI element that can be hovered, pressed and selected.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Tracks the pointer and selection state the events report; there is no colour transition.
    /// </summary>
    public class Selectable : UIBehaviour,
        IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler,
        ISelectHandler, IDeselectHandler
    {
        private bool _interactable = true;

        public Graphic targetGraphic;

        public bool interactable
        {
            get { return _interactable; }
            // Only stores the flag; Unity also deselects this object when it turns
            // non-interactable.
            set { _interactable = value; }
        }

        protected bool isPointerInside { get; set; }
        protected bool isPointerDown { get; set; }
        protected bool hasSelection { get; set; }

        public virtual bool IsInteractable()
        {
            // Reads the flag alone; Unity also requires enclosing CanvasGroups to allow
            // interaction.
            return _interactable;
        }

        /// <summary>Makes this the selected object of the current event system.</summary>
        public virtual void Select()
        {
            EventSystem eventSystem = EventSystem.current;
            if (eventSystem == null || eventSystem.alreadySelecting)
                return;
            eventSystem.SetSelectedGameObject(gameObject);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            // A null eventData counts as a left press here; Unity reads its button and would
            // throw.
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
                return;
            if (IsInteractable())
                Select();
            isPointerDown = true;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left)
                return;
            isPointerDown = false;
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            isPointerInside = true;
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            isPointerInside = false;
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            hasSelection = true;
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            hasSelection = false;
        }

        protected override void OnDisable()
        {
            isPointerInside = false;
            isPointerDown = false;
            hasSelection = false;
            base.OnDisable();
        }
    }
}
