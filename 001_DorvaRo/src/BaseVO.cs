/// <summary>
/// Shared response fields: action, success flag, request time, code, message.
/// </summary>
public class BaseVO
{
	public string action;
	public bool success;
	public double requesttime = 0.0;
	public int code;
	public string message;
	
	public BaseVO()
	{
	}
}
