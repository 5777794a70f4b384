/*
 * Makes a BFButton click broadcast notifications through App.Notifier. Awake passes the serialized
 * message list to RegisterEvent. RegisterEvent replaces the button's onClick so that a click sends
 * eventMessage, if it is set, and then each listed message. Every message is trimmed and carries
 * the button's GameObject as its argument.
 */
using System.Collections.Generic;
using Horizon;
using UnityEngine;
using System;
using DorvaRo;

/// <summary>
/// EventRegister helpfull mobile pure class
/// </summary>
[System.Serializable]
public class UIBFButtonEventRegister : MonoBehaviour {
	public string eventMessage = string.Empty;
	[SerializeField]
	public List<string> _moreEventMessageList = new List<string>();

    private static System.Action<object> callBack;
    
    public void Awake()
    {
		RegisterEvent(_moreEventMessageList);
	}

	/// <summary>
	/// Registers the event Must be carefull enough that Function RegisterEvent  Only can Call Once ! void.
	/// </summary>
	/// <param name="eventMsgList">Event message list.</param>
	public void RegisterEvent(List<string> eventMsgList) {
		_moreEventMessageList = eventMsgList;
		if(_moreEventMessageList == null)
			return;
	    BFButton go = gameObject.GetComponent<BFButton> ();
		if (go == null) {
		    UnityEngine.Debug.LogError("This scipt need BFButton attach at the same time ont same gameobject !");
			return ;
		}

		// With nothing to send, onClick is left as it was.
		if (string.IsNullOrEmpty(eventMessage) && _moreEventMessageList.Count == 0) {
			return;
		}
        
        // Assignment replaces any earlier handler. The closure reads eventMessage and the list at
        // click time, so later changes to them take effect.
        go.onClick = () =>
        {
            if (!string.IsNullOrEmpty(eventMessage))
            {
                App.Notifier.SendNotification(eventMessage.Trim(), new object[] { gameObject });
            }

            for (int i = 0; i < _moreEventMessageList.Count; ++i)
            {
                App.Notifier.SendNotification(_moreEventMessageList[i].Trim(), new object[] { gameObject }, (obj) => { });
            }
        };
	}

}
