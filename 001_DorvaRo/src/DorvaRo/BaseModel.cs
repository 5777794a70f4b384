namespace DorvaRo
{
	/// <summary>
	/// Data an entity is set up from (BaseEntity.OnInit); each entity kind reads its own subclass.
	/// </summary>
	public class BaseModel
	{
	}
}
