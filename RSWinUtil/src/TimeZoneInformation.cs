/*
 * Declares an empty serializable class TimeZoneInformation with no members.
 */
using System;

namespace RSWinUtil
{
    [Serializable]
    public class TimeZoneInformation
    {

    }


}
