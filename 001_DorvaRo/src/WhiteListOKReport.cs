/*
 * Reports a click with click type IDOK on the popup page type, position 0, as string pairs sent
 * through BaseReport's protected ReportMessage.
 */
using System.Collections.Generic;

public class WhiteListOKReport : BaseReport
{
    public WhiteListOKReport()
    {

    }

    public override void ReportMessage(object data = null)
    {
        var msg = new Dictionary<string, string>();
        msg[ReportType.etype.ToString()] = Etype.click.ToString();
        msg[ReportType.clicktype.ToString()] = Clicktype.IDOK.ToString();
        msg[ReportType.pagetype.ToString()] = Pagetype.popup.ToString();
        msg[ReportType.tpos.ToString()] = 0.ToString();
        ReportMessage(msg);
    }
}
