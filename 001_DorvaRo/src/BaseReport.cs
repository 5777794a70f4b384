/*
 * Base for reports: subclasses override ReportMessage to build string pairs, then send them here.
 */
using System.Collections.Generic;

public abstract class BaseReport : IReport
{
    protected BaseReport()
    {
        
    }

    public virtual void ReportMessage(object data = null)
    {

    }

    protected void ReportMessage(Dictionary<string,string> msg)
    {
        Services.PublicService.ReportMsg(msg);
    }
}
