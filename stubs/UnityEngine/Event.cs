// Stand-in for the Unity engine (UnityEngine.Event, EventType): a key event built by the scripts and handed to an input field.
namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Ignore = 11, Used = 12 }

    public sealed class Event
    {
        public Event() { }

        public Event(Event other)
        {
            type = other.type;
            keyCode = other.keyCode;
            character = other.character;
        }

        public EventType type { get; set; } = EventType.KeyDown;
        public KeyCode keyCode { get; set; }
        public char character { get; set; }

        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }

        public void Use() { type = EventType.Used; }
    }
}
