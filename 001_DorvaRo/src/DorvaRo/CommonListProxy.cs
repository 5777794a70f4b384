/*
 * Requests one page of a common list and passes it to the callback only if the same view is still
 * on top when the reply arrives.
 */
using UnityEngine;

using System.Collections.Generic;

namespace DorvaRo
{
	public class CommonListProxy : BaseProxy 
	{
		public const string PAGE_URL = "-start{0}-num{1}." ;
		
		public CommonListProxy(string proxyName) : base (proxyName)
		{
			this.proxyType = ProxyType.MovieDetail;
			this.url = App.Server.currentResourceServerUri;
		}
		
		public void GetCommonListInfo(string requestUrl, int startIndex, int onePageLength, System.Action<CommonListVO> callback = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			
			// Paging is added as in the detail topic list: 'list.json' with start 20 and length 10
			// becomes 'list-start20-num10.json'.
			string url = App.Server.currentResourceServerUri + string.Format( requestUrl.Replace("." , PAGE_URL), startIndex,onePageLength) ;

            int startViewId = App.UIMgr.GetTopViewId();
			
			App.Server.Get<CommonListVO>(url, parameters, delegate(CommonListVO vo) {
                int endViewId = App.UIMgr.GetTopViewId();

                if (startViewId != endViewId)
                {
                    Debug.LogError("View Id is different ! --- startViewId != endNavId ");
                }

                // A reply for a view the user has already left is logged and dropped.
                if( callback != null && startViewId == endViewId )
				{
					callback(vo);
				}
			});
		}
		
	}
}
