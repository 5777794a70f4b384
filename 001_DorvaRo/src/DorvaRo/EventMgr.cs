using System.Collections.Generic;

namespace DorvaRo
{
	/// <summary>
	/// A named event; subclasses carry the data.
	/// </summary>
	public class Event
	{
		public string name;

		public Event(string name)
		{
			this.name = name;
		}
	}

	public delegate void EventCallback(Event e);

	/// <summary>
	/// Events may be sent from any thread; they are queued and handed to the handlers registered
	/// for their name in Update, on the main thread.
	/// </summary>
	public class EventMgr
	{
		private Dictionary<string, EventCallback> _handlers = new Dictionary<string, EventCallback>();
		private Queue<Event> _events = new Queue<Event>();

		public void Start()
		{
		}

		public void Shutdown()
		{
			_handlers.Clear();
			lock (_events) {
				_events.Clear();
			}
		}

		public void RegisterHandler(string name, EventCallback handler)
		{
			EventCallback handlers;
			_handlers.TryGetValue(name, out handlers);
			_handlers[name] = handlers + handler;
		}

		public void UnRegisterHandler(string name, EventCallback handler)
		{
			EventCallback handlers;
			if (_handlers.TryGetValue(name, out handlers))
				_handlers[name] = handlers - handler;
		}

		public void SendEvent(Event e)
		{
			lock (_events) {
				_events.Enqueue(e);
			}
		}

		public void Update()
		{
			while (true) {
				Event e;
				lock (_events) {
					if (_events.Count == 0)
						return;
					e = _events.Dequeue();
				}
				EventCallback handlers;
				if (_handlers.TryGetValue(e.name, out handlers) && handlers != null)
					handlers(e);
			}
		}
	}
}
