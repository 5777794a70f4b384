using UnityEngine;
#if UNITY_STANDALONE_WIN
public sealed class WindowsUserService : WindowsServiceBase, IUserService
{
    public WindowsUserService()
    {
    }

    /// <summary>
    /// 当前设备是否登录
    /// </summary>
    /// <returns></returns>
    public bool CheckUserLogin()
    {
        return false;
    }

    public void CheckUserPayed(int type, string id)
    {
    }

    /// <summary>
    /// 账户查询接口
    /// </summary>
    /// <returns>The user account data.</returns>
    public UserAccountData GetUserAccountData()
    {
        return new UserAccountData()
        {
            uid = "0000000",
            userName = "测试",
            nickName = "测试",
            mobile = "11111111111111",
            logoUrl = string.Empty,
            rechargeModou = "10000",
            giftModou = "2000",
            email = string.Empty
        };
    }

    /// <summary>
    /// 充值接口
    /// </summary>
    /// <param name="resourceType">Resource type. 38 购买会员 10 租赁 11 购买</param>
    /// <param name="resourceID">Resource I.</param>
    /// <param name="resourceTitle">Resource title.</param>
    /// <param name="paymentType">Payment type. 0 其他 1 摩豆充值 2 摩界币充值</param>
    /// <param name="paymentCount">Payment count.</param>
    public void Pay(int resourceType, string resourceID, string resourceTitle, int paymentType, float paymentCount)
    {
    }
}
#endif
