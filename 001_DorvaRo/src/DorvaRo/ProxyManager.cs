using System;
using System.Collections.Generic;

namespace DorvaRo
{
	/// <summary>
	/// A data proxy fetching one kind of page data from the server.
	/// </summary>
	public class BaseProxy
	{
		public string proxyName;
		public ProxyType proxyType;
		public string url;

		public BaseProxy(string proxyName)
		{
			this.proxyName = proxyName;
		}
	}

	/// <summary>
	/// Creates each proxy once, named after its class, and hands out that one.
	/// </summary>
	public class ProxyManager
	{
		private Dictionary<Type, BaseProxy> _proxies = new Dictionary<Type, BaseProxy>();

		public T GetProxy<T>() where T : BaseProxy
		{
			BaseProxy proxy;
			if (!_proxies.TryGetValue(typeof(T), out proxy)) {
				proxy = (BaseProxy)Activator.CreateInstance(typeof(T), typeof(T).Name);
				_proxies.Add(typeof(T), proxy);
			}
			return (T)proxy;
		}

		/// <summary>
		/// The proxies keep no requests of their own: the server connection drops each request
		/// once it has finished, so there is nothing left to remove here.
		/// </summary>
		public void RemoveFinishHttpRequest()
		{
		}
	}
}
