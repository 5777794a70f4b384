/// <summary>
/// Contract for objects that send a report, given optional caller data.
/// </summary>
public interface IReport
{
    void ReportMessage(object data = null);
}
