/*
 * Extension methods converting Unix seconds to a UTC DateTime and back; Convert.ToInt64 rounds the
 * fractional seconds to the nearest whole second.
 */
using System;

public static class EpochTime
{
    public static DateTime FromUnixTime(this long unixTime)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixTime);
    }

    public static long ToUnixTime(this DateTime date)
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return Convert.ToInt64((date - epoch).TotalSeconds);
    }
}
