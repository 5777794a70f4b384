/*
 * Fetches head navigation data from the resource server base plus headUrl and hands the reply,
 * unchecked, to an optional callback.
 */
using UnityEngine;

using System.Collections.Generic;

namespace DorvaRo
{
	public class HeadNavProxy : BaseProxy 
	{
		public HeadNavProxy(string proxyName) : base (proxyName)
		{
			this.proxyType = ProxyType.MovieDetail;
			this.url = App.Server.currentResourceServerUri;
		}

		public void GetHeadNavInfo(string headUrl, System.Action<HeadNavVO> callback = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();

			string requestPageUrl = App.Server.currentResourceServerUri + headUrl ;
			App.Server.Get<HeadNavVO>(requestPageUrl, parameters, delegate(HeadNavVO vo) {	
				
				if(callback != null)
				{
					callback(vo);
				}
				
			});
		}
	}
}
