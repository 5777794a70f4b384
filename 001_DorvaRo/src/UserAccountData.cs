/// <summary>
/// The signed-in user's account, from the host's JSON; the balances (Modou) are strings.
/// </summary>
public class UserAccountData
{
    public string uid;
    public string userName;
    public string nickName;
    public string mobile;
    public string logoUrl;
    public string rechargeModou;
    public string giftModou;
    public string email;
}
