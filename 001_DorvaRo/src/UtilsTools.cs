using System;

/// <summary>
/// Small formatting and time helpers for the detail and play views.
/// </summary>
public static class UtilsTools
{
    private static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Cuts the text to at most maxNum characters and marks the cut with "...". Null gives "".
    /// </summary>
    public static string FormatStringByMaxNum(string str, int maxNum)
    {
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }
        if (maxNum <= 0 || str.Length <= maxNum)
        {
            return str;
        }
        return str.Substring(0, maxNum) + "...";
    }

    /// <summary>
    /// Current time in milliseconds since 1970-01-01 UTC, the unit of the server's live times.
    /// </summary>
    public static long getMillTime()
    {
        return (long)(DateTime.UtcNow - _epoch).TotalMilliseconds;
    }

    /// <summary>
    /// Milliseconds as "HH:mm:ss" (hours are not wrapped at 24). Negative values give "00:00:00".
    /// </summary>
    public static string FormatLongToTimeStr(long millis)
    {
        if (millis < 0)
        {
            millis = 0;
        }
        long totalSeconds = millis / 1000;
        long hours = totalSeconds / 3600;
        long minutes = (totalSeconds % 3600) / 60;
        long seconds = totalSeconds % 60;
        return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
    }
}
