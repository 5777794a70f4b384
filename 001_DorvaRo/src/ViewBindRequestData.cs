/// <summary>
/// A notification recorded on a ViewInfo (ViewInfo.SetBindRequestData) that UIManager sends again,
/// with Data as its argument, to refill the view when it comes back on the stack. When the ViewInfo
/// also holds portrait redirect data, entries marked isMutexVerticalData are skipped, because the
/// redirect reopens the view and sends them itself.
/// </summary>
public class ViewBindRequestData
{
    public string NotifyMessage;
    public object Data;
    public bool isMutexVerticalData;
    /// <summary>Time.realtimeSinceStartup when the entry was recorded.</summary>
    public float requestTime;

    public ViewBindRequestData(string notifyMessage, object data, bool isMutexVerticalData, float requestTime)
    {
        this.NotifyMessage = notifyMessage;
        this.Data = data;
        this.isMutexVerticalData = isMutexVerticalData;
        this.requestTime = requestTime;
    }
}
