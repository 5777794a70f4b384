global using NotificationData = Horizon.NotificationData;
using System;
using System.Collections.Generic;
using System.Reflection;
using Horizon;

namespace Horizon
{
	/// <summary>
	/// One notification: its name, the arguments it was sent with (handlers read Data as object[]) and
	/// an optional callback for the receiver to answer through.
	/// </summary>
	public class NotificationData
	{
		public string Name;
		public object[] Data;
		public System.Action<object> Callback;

		public NotificationData(string name, object[] data, System.Action<object> callback = null)
		{
			Name = name;
			Data = data;
			Callback = callback;
		}

		public bool IsDataNullOrEmpty()
		{
			return Data == null || Data.Length == 0;
		}
	}

	public interface IBaseEventAction
	{
		void HandleNotification(NotificationData notification);
		List<string> ListNotificationString();
	}
}

/// <summary>
/// Sends notifications by name to every observer registered for that name.
/// </summary>
public class NotificationManager
{
	private Dictionary<string, List<IBaseEventAction>> _observers = new Dictionary<string, List<IBaseEventAction>>();

	public virtual UIActionRegister UIRegister
	{
		get { return null; }
	}

	public virtual void Init()
	{
		_observers.Clear();
	}

	public void RegisterObserver(string name, IBaseEventAction observer)
	{
		List<IBaseEventAction> list;
		if (!_observers.TryGetValue(name, out list)) {
			list = new List<IBaseEventAction>();
			_observers.Add(name, list);
		}
		if (!list.Contains(observer))
			list.Add(observer);
	}

	public void RemoveObserver(string name, IBaseEventAction observer)
	{
		List<IBaseEventAction> list;
		if (_observers.TryGetValue(name, out list))
			list.Remove(observer);
	}

	public void SendNotification(string name)
	{
		Send(new NotificationData(name, null));
	}

	public void SendNotification(string name, params object[] data)
	{
		Send(new NotificationData(name, data));
	}

	// data that is not an object[] is handed on as the first argument
	public void SendNotification(string name, object data, System.Action<object> callback)
	{
		object[] args = data as object[];
		if (args == null && data != null)
			args = new object[] { data };
		Send(new NotificationData(name, args, callback));
	}

	private void Send(NotificationData notification)
	{
		List<IBaseEventAction> list;
		if (notification.Name == null || !_observers.TryGetValue(notification.Name, out list))
			return;
		foreach (IBaseEventAction observer in list.ToArray())
			observer.HandleNotification(notification);
	}
}

/// <summary>
/// An action listening to notifications by name; its view attaches itself in ViewBind.
/// </summary>
public abstract class BaseViewAction : IBaseEventAction
{
	public BaseView ViewComponent { get; set; }

	public abstract void HandleNotification(NotificationData notification);
	public abstract List<string> ListNotificationString();
}

/// <summary>
/// Creates every action of the program, keyed by its class name, and subscribes it to its names.
/// </summary>
public class UIActionRegister
{
	private Dictionary<string, BaseViewAction> _actions = new Dictionary<string, BaseViewAction>();

	public void RegisterViewActions()
	{
		foreach (Type type in typeof(BaseViewAction).Assembly.GetTypes()) {
			if (type.IsAbstract || !typeof(BaseViewAction).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
				continue;
			BaseViewAction action = (BaseViewAction)Activator.CreateInstance(type);
			_actions[type.Name] = action;
			List<string> names = action.ListNotificationString();
			if (names == null)
				continue;
			foreach (string name in names)
				App.Notifier.RegisterObserver(name, action);
		}
	}

	public BaseViewAction GetAction(string actionName)
	{
		BaseViewAction action;
		_actions.TryGetValue(actionName, out action);
		return action;
	}

	public void RegisterViewComponent(string actionName, BaseView view)
	{
		BaseViewAction action = GetAction(actionName);
		if (action == null) {
			Horizon.Debug.LogWarning("no action registered as " + actionName);
			return;
		}
		action.ViewComponent = view;
	}
}

public class NotificationKey : GlobalUIVariables { }
public class NotifyConstant : GlobalUIVariables { }
public class CONSTANT : GlobalUIVariables { }
public class NotificationDef : GlobalUIVariables { }
