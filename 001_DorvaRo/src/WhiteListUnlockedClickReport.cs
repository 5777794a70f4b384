/*
 * Reports a click with click type unlocked on the vdp_claritychg page type, position 0, as string
 * pairs sent through BaseReport's protected ReportMessage.
 */
using System.Collections.Generic;

public class WhiteListUnlockedClickReport : BaseReport
{
    public WhiteListUnlockedClickReport()
    {

    }

    public override void ReportMessage(object data = null)
    {
        var msg = new Dictionary<string, string>();
        msg[ReportType.etype.ToString()] = Etype.click.ToString();
        msg[ReportType.clicktype.ToString()] = Clicktype.unlocked.ToString();
        msg[ReportType.pagetype.ToString()] = Pagetype.vdp_claritychg.ToString();
        msg[ReportType.tpos.ToString()] = 0.ToString();
        ReportMessage(msg);
    }
}
