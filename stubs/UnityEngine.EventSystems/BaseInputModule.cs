// Stand-in for the Unity engine (UnityEngine.EventSystems.BaseInputModule): an input module run by its EventSystem every frame.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    [RequireComponent(typeof(EventSystem))]
    public abstract class BaseInputModule : UIBehaviour
    {
        private EventSystem _eventSystem;

        protected EventSystem eventSystem
        {
            get { return _eventSystem; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _eventSystem = GetComponent<EventSystem>();
        }

        /// <summary>Called by the EventSystem once per frame.</summary>
        public abstract void Process();

        /// <summary>The first result with a GameObject, or an empty result.</summary>
        protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
        {
            foreach (RaycastResult candidate in candidates)
            {
                if (candidate.gameObject != null)
                    return candidate;
            }
            return new RaycastResult();
        }
    }
}
