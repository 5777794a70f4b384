/// <summary>
/// Error response: base fields plus a typed list of error messages.
/// </summary>
public class ErrorVO:BaseVO
{

    public ErrorResult result;
    
	public ErrorVO()
	{
	}
	
	public class ErrorResult
	{
		public bool success;
		public string type;
		public string[] errors;
	}
}
