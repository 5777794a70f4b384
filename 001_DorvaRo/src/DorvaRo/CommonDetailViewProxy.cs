/*
 * Fetches detail pages of several kinds from the resource server and hands the parsed reply to a
 * caller's callback. Every method prepends App.Server.currentResourceServerUri to a relative url,
 * sends a GET with no parameters and returns at once; the result arrives later through the
 * callback. The movie and panorama movie variants attach caller-supplied VideoViewparam data to
 * the reply as dataEx before passing it on. The panorama variants also drop replies whose body or
 * data is null.
 */
using UnityEngine;

using System.Collections.Generic;

namespace DorvaRo
{
	public class CommonDetailViewProxy : BaseProxy 
	{
		/// <summary>
		/// Inserted in place of each dot of a list url to add paging; see GetDetailTopicListInfo.
		/// </summary>
		public const string PAGE_URL = "-start{0}-num{1}." ;

		public CommonDetailViewProxy(string proxyName) : base (proxyName)
		{
			// Every proxy here registers under the MovieDetail type and takes the resource server
			// as its base url.
			this.proxyType = ProxyType.MovieDetail;
			this.url = App.Server.currentResourceServerUri;
		}

		public void GetDetailAppPageInfo(string detailUrl, System.Action<DetailAppPageVO> callback = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			
			string requestUrl = App.Server.currentResourceServerUri + detailUrl ;
			App.Server.Get<DetailAppPageVO>(requestUrl, parameters, delegate(DetailAppPageVO vo) {	
				
				if(callback != null)
				{
					callback(vo);
				}

			});
		}

		public void GetDetailMoviePageInfo(string detailUrl,  System.Action<DetailMoviePageVO> callback = null, VideoViewparam movieDetailExtraData = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			
			string requestUrl = App.Server.currentResourceServerUri + detailUrl ;
			App.Server.Get<DetailMoviePageVO>(requestUrl, parameters, delegate(DetailMoviePageVO vo) {	
				
				if(callback != null)
				{
					// The extra data is not sent to the server; it rides along on the reply so the
					// receiver gets both together.
					vo.dataEx = movieDetailExtraData;
					callback(vo);
				}
				
			});
		}

		public void GetPanoramaDetailMoviePageInfo(string detailUrl,  System.Action<PanoramaDetailMoviePageVO> callback = null, VideoViewparam movieDetailExtraData = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();

			string tempUrl = App.Server.currentResourceServerUri + detailUrl;

			App.Server.Get<PanoramaDetailMoviePageVO>(tempUrl, parameters, delegate(PanoramaDetailMoviePageVO vo) {	
				
				// If the reply or its data is null, or no callback was given, only an error naming
				// the url is logged and the callback is not called.
				if(vo != null && vo.data != null && callback != null)
				{
					vo.dataEx = movieDetailExtraData;
					callback(vo);
				}
				else
				{
					Debug.LogError("PanoramaDetailMoviePageVO error!! url = '" + tempUrl + "'");
				}
				
			});
		}

		public void GetDetailLivePageInfo(string detailUrl, System.Action<DetailLivePageVO> callback = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			
			string requestUrl = App.Server.currentResourceServerUri + detailUrl ;
			App.Server.Get<DetailLivePageVO>(requestUrl, parameters, delegate(DetailLivePageVO vo) {	
				
				if(callback != null)
				{
					callback(vo);
				}
				
			});
		}

		public void GetDetailTopicPageInfo(string detailUrl, System.Action<DetailTopicPageVO> callback = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			
			string requestUrl = App.Server.currentResourceServerUri + detailUrl ;
			App.Server.Get<DetailTopicPageVO>(requestUrl, parameters, delegate(DetailTopicPageVO vo) {	
				
				if(callback != null)
				{
					callback(vo);
				}
				
			});
		}

		public void GetDetailTopicListInfo(string urlParam, int startIndex, int onePageLength, System.Action<TopticListVO> callback = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();

            // Every '.' in urlParam becomes '-start{0}-num{1}.' and then the two numbers are
            // filled in: 'topic.json' with 0 and 20 gives 'topic-start0-num20.json'. urlParam
            // should therefore hold a single dot.
            string requestUrl = App.Server.currentResourceServerUri + string.Format(urlParam.Replace(".",PAGE_URL), startIndex, onePageLength) ; 

			App.Server.Get<TopticListVO>(requestUrl, parameters, delegate(TopticListVO vo) {	
				
				if(callback != null)
				{
					callback(vo);
				}
				
			});
		}

		public void GetPanoramaPicturePageInfo(string detailUrl, System.Action<PanoramaPictureDetailPageVO> callback = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			
			string tempUrl = App.Server.currentResourceServerUri + detailUrl;
			
			App.Server.Get<PanoramaPictureDetailPageVO>(tempUrl, parameters, delegate(PanoramaPictureDetailPageVO vo) {	
				
				// Same null checks as the panorama movie request, but no extra data is attached.
				if(vo != null && vo.data != null && callback != null)
				{
					callback(vo);
				}
				else
				{
					Debug.LogError("PanoramaDetailMoviePageVO error!! url = '" + tempUrl + "'");
				}
				
			});
		}

		public void GetPanoramaRoamPageInfo(string detailUrl, System.Action<PanoramaRoamDetailPageVO> callback = null)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			
			string tempUrl = App.Server.currentResourceServerUri + detailUrl;
			
			App.Server.Get<PanoramaRoamDetailPageVO>(tempUrl, parameters, delegate(PanoramaRoamDetailPageVO vo) {	
				
				if(vo != null && vo.data != null && callback != null)
				{
					callback(vo);
				}
				else
				{
					Debug.LogError("PanoramaDetailMoviePageVO error!! url = '" + tempUrl + "'");
				}
				
			});
		}
	}
}
