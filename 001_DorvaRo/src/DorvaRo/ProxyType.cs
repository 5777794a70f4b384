namespace DorvaRo
{
	/// <summary>
	/// Kind of request a proxy makes; UserInfoProxy sends the number as op_type (1 = user info).
	/// </summary>
	public enum ProxyType
	{
		MovieDetail = 0,
		UserInfo = 1,
	}
}
