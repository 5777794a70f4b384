// Stand-in for an unidentified utility library (CommonUtilities.Utils): time formatting helpers.
using System;

namespace CommonUtilities
{
    public static class Utils
    {
        // Seconds as "HH:MM:SS", e.g. 3725 -> "01:02:05".
        public static string ts2HMS(long seconds)
        {
            if (seconds < 0)
                seconds = 0;
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        // Seconds since 1970-01-01 UTC.
        public static int ToUnixTime(DateTime time)
        {
            return (int)new DateTimeOffset(time.ToUniversalTime()).ToUnixTimeSeconds();
        }
    }
}
