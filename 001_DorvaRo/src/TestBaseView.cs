/*
 * Gives views named UI events routed through App.Notifier. AddUIListener stores a key-to-handler
 * entry and registers the view as an observer; HandleNotification looks the incoming name up and
 * calls the handler. OnOpen registers "refresh" and "close", and OnClose unregisters every stored
 * key and empties the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Horizon;

public class TestBaseView :BaseView,IBaseEventAction
{

	private Dictionary<string,ViewEventListener> _eventDic = new Dictionary<string, ViewEventListener>();
	public override void OnOpen ()
	{
		base.OnOpen ();
		AddUIListener ("refresh", Refresh);
		AddUIListener ("close", Close);
	}

	public override void OnClose ()
	{
		base.OnClose ();
		ClearUIListener ();
	}

	protected virtual void Refresh(NotificationData notification){}

	protected virtual void Close(NotificationData notification){}
	public delegate void ViewEventListener(NotificationData notify);
	/**
	 * 依赖框架
	 * **/
	protected void AddUIListener(string key,ViewEventListener notify){
		// Dictionary.Add throws on a duplicate key, so each key can be added only once per open.
		_eventDic.Add (key, notify);
		App.Notifier.RegisterObserver(key,this);
	}

	protected void ClearUIListener(){
		foreach (string key in _eventDic.Keys) {
			App.Notifier.RemoveObserver(key,this);
		}
		_eventDic.Clear ();
	}

	protected void LoadUI(string name){

	}


	/**
	 * send message for view
	 * **/
	protected void SendViewMessage(string key){
		App.Notifier.SendNotification(key);
	}

	public void HandleNotification (NotificationData notification)
	{
		// Only names added through AddUIListener can be dispatched; any other name makes the
		// indexer throw.
		ViewEventListener l =  _eventDic [notification.Name];
		if (l!=null) {
			l (notification);
		}
	}

	public List<string> ListNotificationString ()
	{
		return null;
	}
}
