/*
 * Builds a whitelist event report with position 0 and sends it through BaseReport's shared
 * reporting call.
 */
using System.Collections.Generic;

public class AddWhiteListReport : BaseReport
{
    public AddWhiteListReport()
    {

    }

    public override void ReportMessage(object data = null)
    {
        var msg = new Dictionary<string, string>();
        msg[ReportType.etype.ToString()] = Etype.whitelist.ToString();
        msg[ReportType.tpos.ToString()] = 0.ToString();
        ReportMessage(msg);
    }
}
