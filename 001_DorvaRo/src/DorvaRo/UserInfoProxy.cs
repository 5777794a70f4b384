/*
 * Sends a user info query built from a phone number and a device serial, using the url set in the
 * constructor.
 */
using UnityEngine;

using System.Collections.Generic;


namespace DorvaRo
{
	public class UserInfoProxy : BaseProxy
	{
		public UserInfoProxy(string proxyName) : base(proxyName)
        {
            proxyType = ProxyType.UserInfo;
            url = string.Empty;
        }
        
        /// <summary>
        /// 通过电话号和机器码获取用户信息. exp: url?op_type=1&tel_no=<tel>&series_no=<series>
        /// </summary>
        /// <param name="tel">电话号</param>
        /// <param name="series">机器码唯一性</param>
        public void GetUserInfoInfo(string tel, string series)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			
			// op_type is the numeric value of ProxyType.UserInfo, which the constructor sets.
			parameters.Add("op_type", ((int)proxyType).ToString());
			parameters.Add("tel_no", tel);
			parameters.Add("series_no", series);

			App.Server.Get<UserInfoVO>(url, parameters, delegate(UserInfoVO vo) {
				
			});
		}
	}
}
