/*
 * Fetches the home center page and, like the common list request, delivers it only while the view
 * that asked for it is still on top.
 */
using UnityEngine;

using System.Collections.Generic;

namespace DorvaRo
{
	public class HomeCenterPageProxy : BaseProxy 
	{
		public HomeCenterPageProxy(string proxyName) : base (proxyName)
		{
			this.proxyType = ProxyType.MovieDetail;
			this.url = App.Server.currentResourceServerUri;
		}
		
		public void GetHomeCenterPageInfo(string requestUrl, System.Action<HomeCenterPageVO> callback = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			
			string url = App.Server.currentResourceServerUri + requestUrl ; 

			// The top view id is read before sending so the reply can be matched to the view that
			// was showing; a changed id means the reply is logged and discarded.
			int startViewId = App.UIMgr.GetTopViewId();

			App.Server.Get<HomeCenterPageVO>(url, parameters, delegate(HomeCenterPageVO vo) {

				int endViewId = App.UIMgr.GetTopViewId();

					if (startViewId != endViewId)
					{
						Debug.LogError("View Id is different ! --- startViewId != endNavId ");
					}

				if( callback != null &&  startViewId == endViewId )
				{
                    
					callback(vo);

				}
			});
		}
		
	}
}
