/// <summary>
/// 系数信息
/// </summary>
public class CoefficientInfo 
{
	public string coefficient;
	public int related_attribute_value;
	public float value;
}
/// <summary>
/// 连接BaseModel
/// </summary>
public class ConnectionBaseInfo
{
	/// <summary>
	/// All connection fields, Port included, are held as strings, so numeric use needs a parse
	/// first.
	/// </summary>
	public string IP;
	public string Port;
	public string UID;
	public string DIV;
	public string CH;
	public string PUB_CH;
	public string USER;
	public string Scene;
}
