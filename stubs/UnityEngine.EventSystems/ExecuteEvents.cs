// Stand-in for the Unity engine (UnityEngine.EventSystems.ExecuteEvents): sends an event to the handler components of a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler =
            (handler, eventData) => handler.OnPointerEnter(ValidateEventData<PointerEventData>(eventData));

        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler =
            (handler, eventData) => handler.OnPointerExit(ValidateEventData<PointerEventData>(eventData));

        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler =
            (handler, eventData) => handler.OnPointerDown(ValidateEventData<PointerEventData>(eventData));

        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler =
            (handler, eventData) => handler.OnPointerUp(ValidateEventData<PointerEventData>(eventData));

        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler =
            (handler, eventData) => handler.OnPointerClick(ValidateEventData<PointerEventData>(eventData));

        public static readonly EventFunction<ISelectHandler> selectHandler =
            (handler, eventData) => handler.OnSelect(eventData);

        public static readonly EventFunction<IDeselectHandler> deselectHandler =
            (handler, eventData) => handler.OnDeselect(eventData);

        /// <summary>
        /// Casts the event data to the type the handler expects. Null passes through as null; data of
        /// another type is an error.
        /// </summary>
        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            if (data == null)
                return null;
            T typed = data as T;
            if (typed == null)
                throw new ArgumentException("Invalid type: " + data.GetType() + " passed to event expecting " + typeof(T));
            return typed;
        }

        /// <summary>
        /// Calls the function on every component of the target that implements T (behaviours only
        /// when active and enabled). A handler that throws is logged and the others still run.
        /// Returns true when at least one handler was found.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
            where T : IEventSystemHandler
        {
            List<T> handlers = GetEventList<T>(target);
            foreach (T handler in handlers)
            {
                try
                {
                    functor(handler, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
        {
            return GetEventList<T>(go).Count > 0;
        }

        private static List<T> GetEventList<T>(GameObject target) where T : IEventSystemHandler
        {
            var result = new List<T>();
            if (target == null || !target.activeInHierarchy)
                return result;

            foreach (Component component in target.GetComponents<Component>())
            {
                if (!(component is T))
                    continue;
                Behaviour behaviour = component as Behaviour;
                if (behaviour != null && !(behaviour.enabled && behaviour.gameObject.activeInHierarchy))
                    continue;
                result.Add((T)(object)component);
            }
            return result;
        }
    }
}
