/*
 * Event subclass that only forwards its name to the base constructor.
 */
using Horizon;
namespace DorvaRo
{
	public class NotificationEvent : Event
	{
		public NotificationEvent (string name) : base(name)
		{

		}

	}
}
