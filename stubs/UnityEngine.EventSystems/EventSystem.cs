// Stand-in for the Unity engine (UnityEngine.EventSystems.EventSystem): current event system, selection, and raycasts over host-registered targets.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// There are no real raycasters here. The host says what lies under the pointer by registering
    /// GameObjects (RegisterRaycastTarget); RaycastAll returns those that are hittable, nearest first.
    /// Update runs Process() of the input module on the same GameObject, once per frame.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private class RaycastTarget
        {
            public GameObject gameObject;
            public float distance;
        }

        private static readonly List<EventSystem> s_Systems = new List<EventSystem>();
        private static readonly List<RaycastTarget> s_RaycastTargets = new List<RaycastTarget>();
        private static EventSystem s_Current;

        private GameObject _currentSelected;
        private bool _selectionGuard;

        /// <summary>
        /// The last enabled event system. When none is enabled, one is created on a new GameObject
        /// named "EventSystem".
        /// </summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                {
                    s_Current = null;
                    for (int i = s_Systems.Count - 1; i >= 0; i--)
                    {
                        if (s_Systems[i] != null)
                        {
                            s_Current = s_Systems[i];
                            break;
                        }
                    }
                    if (s_Current == null)
                        s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                }
                return s_Current;
            }
            set
            {
                s_Current = value;
            }
        }

        // ---- Host API: what the pointer hits ----

        /// <summary>Marks a GameObject as under the pointer, at the given distance (nearer wins).</summary>
        public static void RegisterRaycastTarget(GameObject target, float distance = 0f)
        {
            if (target == null)
                return;
            UnregisterRaycastTarget(target);
            s_RaycastTargets.Add(new RaycastTarget { gameObject = target, distance = distance });
        }

        public static void UnregisterRaycastTarget(GameObject target)
        {
            s_RaycastTargets.RemoveAll(t => t.gameObject == target);
        }

        public static void ClearRaycastTargets()
        {
            s_RaycastTargets.Clear();
        }

        // ---- Selection ----

        public GameObject currentSelectedGameObject
        {
            get { return _currentSelected; }
        }

        public bool alreadySelecting
        {
            get { return _selectionGuard; }
        }

        /// <summary>Moves the selection: the old object gets OnDeselect, the new one OnSelect.</summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (_selectionGuard)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            _selectionGuard = true;
            try
            {
                if (selected != _currentSelected)
                {
                    ExecuteEvents.Execute(_currentSelected, pointer, ExecuteEvents.deselectHandler);
                    _currentSelected = selected;
                    ExecuteEvents.Execute(_currentSelected, pointer, ExecuteEvents.selectHandler);
                }
            }
            finally
            {
                _selectionGuard = false;
            }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        // ---- Raycasts ----

        /// <summary>
        /// Fills raycastResults with the registered targets that can be hit, nearest first (ties keep
        /// the order of registration). A target is hit when it is active in the hierarchy and, if it
        /// has UI graphics, at least one of them is enabled with raycastTarget on.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            s_RaycastTargets.RemoveAll(t => t.gameObject == null);

            var hits = new List<RaycastTarget>();
            foreach (RaycastTarget target in s_RaycastTargets)
            {
                if (IsHittable(target.gameObject))
                    hits.Add(target);
            }
            // List.Sort is not stable, so the registration order is used to break ties.
            var order = new Dictionary<RaycastTarget, int>();
            for (int i = 0; i < hits.Count; i++)
                order[hits[i]] = i;
            hits.Sort((a, b) =>
            {
                int byDistance = a.distance.CompareTo(b.distance);
                return byDistance != 0 ? byDistance : order[a].CompareTo(order[b]);
            });

            for (int i = 0; i < hits.Count; i++)
            {
                raycastResults.Add(new RaycastResult
                {
                    gameObject = hits[i].gameObject,
                    distance = hits[i].distance,
                    index = i,
                    worldPosition = hits[i].gameObject.transform.position,
                    worldNormal = Vector3.back,
                    screenPosition = eventData != null ? eventData.position : Vector2.zero
                });
            }
        }

        private static bool IsHittable(GameObject go)
        {
            if (!go.activeInHierarchy)
                return false;
            UnityEngine.UI.Graphic[] graphics = go.GetComponents<UnityEngine.UI.Graphic>();
            if (graphics.Length == 0)
                return true;
            foreach (UnityEngine.UI.Graphic graphic in graphics)
            {
                if (graphic.enabled && graphic.raycastTarget)
                    return true;
            }
            return false;
        }

        // ---- Lifecycle ----

        protected override void OnEnable()
        {
            base.OnEnable();
            s_Systems.Add(this);
            s_Current = this;
        }

        protected override void OnDisable()
        {
            s_Systems.Remove(this);
            if (s_Current == this)
                s_Current = null;
            base.OnDisable();
        }

        /// <summary>Once per frame the current event system runs its input module.</summary>
        protected virtual void Update()
        {
            if (s_Current != this)
                return;
            foreach (BaseInputModule module in GetComponents<BaseInputModule>())
            {
                if (module.IsActive())
                {
                    module.Process();
                    break;
                }
            }
        }

        public override string ToString()
        {
            return "<b>Selected:</b>" + currentSelectedGameObject;
        }
    }
}
