/*
 * Converts a DateTime to seconds since the Unix epoch, treating unspecified times as local.
 */
using System;
public class DateHelper
{
    public static double DateTimeToUnixTimestamp(DateTime dateTime)
    {
        return (TimeZoneInfo.ConvertTimeToUtc(dateTime) -
               new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }
}
