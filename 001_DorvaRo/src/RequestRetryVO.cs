/// <summary>
/// Retry state: callback to rerun, retry flag, attempt count.
/// </summary>
public class RequestRetryVO
{
	public ConfirmationVO.ConfirmCallback callBack;
	public bool retryFlag = false;
	public int count = 0;
}
