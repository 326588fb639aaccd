/*
 * Returns the DateTimeRef epoch converted to local time, optionally moved forward by a number of
 * seconds.
 */
using System;

public class TimeZoneRef  {

    public static DateTime ToLocalTime() {
        return TimeZone.CurrentTimeZone.ToLocalTime(DateTimeRef.DateTime19700101);
    }

    public static DateTime ToLocalTimeAddSeconds(double value) {
        return TimeZone.CurrentTimeZone.ToLocalTime(DateTimeRef.DateTime19700101).AddSeconds(value);
    }
}
