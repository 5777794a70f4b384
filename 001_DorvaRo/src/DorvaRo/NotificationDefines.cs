/*
 * Empty class with only a default constructor.
 */
namespace DorvaRo
{
	public class NotificationDefines
	{
		public NotificationDefines ()
		{
		}
	}
}
