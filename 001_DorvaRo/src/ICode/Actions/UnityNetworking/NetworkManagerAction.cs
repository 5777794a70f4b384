/*
 * Base class for actions that work on the NetworkManager. Entering the state caches
 * NetworkManager.singleton in manager for the subclass to use.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
namespace ICode.Actions.UnityNetworking
{
	[Serializable]
	public abstract class NetworkManagerAction:StateAction
	{
		protected NetworkManager manager;
		
		protected NetworkManagerAction()
		{

		}

		public override void OnEnter()
		{
			manager=NetworkManager.singleton;
		}
	}
}
