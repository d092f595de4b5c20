/*
 * Converts between millisecond Unix timestamps and DateTime. Parse maps zero or negative input to
 * DateTime.MaxValue and returns local time. ToUnixTimeStampMS converts to UTC first and truncates
 * fractional milliseconds.
 */
using System;

namespace RSWinUtil
{
    public class UnixTimeStampConvert
    {
        public static DateTime Parse(double unixTimeStampMS)
        {
            if (unixTimeStampMS <= 0) return DateTime.MaxValue;

            return new DateTime(1970, 1, 1).AddMilliseconds(unixTimeStampMS).ToLocalTime();
        }

        public static long ToUnixTimeStampMS(DateTime dtVal)
        {
                return (long)(dtVal.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalMilliseconds;
        }
    }


}
