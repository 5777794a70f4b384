/*
 * Creates a new T through its parameterless constructor and passes data to its ReportMessage.
 */
using System;

public static class ReportHelper
{
    public static void ReportMessage<T>(object data = null) where T : BaseReport
    {
        var defaultInstance = Activator.CreateInstance(typeof(T)) as BaseReport;
        defaultInstance.ReportMessage(data);
    }
}
