/// <summary>
/// Data for a confirmation dialog: texts, button bit flags and the confirm and cancel callbacks.
/// </summary>
public class ConfirmationVO {
	
	public delegate void ConfirmCallback();
	public delegate void CancelCallback();

	/// <summary>
	/// Bit flags for flag: NO_BUTTON_BIT is 1, CONFIRM_BIT is 2 and CANCEL_BIT is 4. They combine
	/// by OR, so confirm plus cancel is 6, and the constructor default 1&lt;&lt;1 is CONFIRM_BIT.
	/// </summary>
	public static readonly uint CONFIRM_BIT = ((uint)1 << 1);
	public static readonly uint CANCEL_BIT = ((uint)1 << 2);
	public static readonly uint NO_BUTTON_BIT = ((uint)1 << 0);

	public string title;
	public string description;
	public bool hasCloseButton;
	public uint flag;
	public string confirmtionLabel;
	public ConfirmCallback confirmCallBack;
	public CancelCallback cancelCallBack;
	public string queryString;
	public ConfirmationVO(string description, string queryString = "", string title = "",
	                      bool hasCloseButton = true, uint flags = ((uint)1 << 1),
	                      string confirmLabel = "" ,
	                      ConfirmCallback callBack = null,
	                      CancelCallback cancelBack = null) {
		this.title = title;
		this.queryString = queryString;
		this.description = description;
		this.hasCloseButton = hasCloseButton;
		flag = flags;
		// An empty label becomes OK. A null label fails this comparison and stays null.
		if (confirmLabel == string.Empty) {
			confirmtionLabel = "OK";
		} else {
			confirmtionLabel = confirmLabel;		
		}
		confirmCallBack = callBack;
		cancelCallBack = cancelBack;
	}
}
