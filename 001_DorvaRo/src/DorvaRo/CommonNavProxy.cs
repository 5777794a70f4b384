/*
 * Fetches navigation data and right-side filter groups from the resource server and passes each
 * reply to an optional callback.
 */
using UnityEngine;

using System.Collections.Generic;

namespace DorvaRo
{
	public class CommonNavProxy : BaseProxy 
	{
		public CommonNavProxy(string proxyName) : base (proxyName)
		{
			this.proxyType = ProxyType.MovieDetail;
			this.url = App.Server.currentResourceServerUri;
		}
		
		public void GetCommonNavInfo(string requestUrl, System.Action<CommonNavItemVO> callback = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			
			string url = App.Server.currentResourceServerUri + requestUrl ;

			// An empty or null url skips the request and reports null to the callback at once, so
			// callers must accept a null reply.
			if(string.IsNullOrEmpty(requestUrl))
			{
				if(callback != null)
				{
					callback(null);
				}
				return;
			}
			
			App.Server.Get<CommonNavItemVO>(url, parameters, delegate(CommonNavItemVO vo) {

				if(callback != null)
				{
					callback(vo);
				}
			});
		}

		public void GetCommonNavRightInfo(string requestUrl, System.Action<CommonRightFilter> callback = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			
			string url = App.Server.currentResourceServerUri + requestUrl ;

			// The reply is parsed straight into a single filter group rather than into a response
			// envelope.
			App.Server.Get<CommonRightFilter>(url, parameters, delegate(CommonRightFilter vo) {
				
				if(callback != null)
				{
					callback(vo);
				}
			});
		}
		
	}
}
