using UnityEngine.UI;

namespace Horizon
{
	/// <summary>
	/// Input field of the 3D (VR) UI. It gets no system keyboard: its text comes only from key
	/// events that BFKeypad3D passes to ProcessEvent, and its textComponent shows the text.
	/// </summary>
	public class InputField3D : InputField
	{
	}
}
