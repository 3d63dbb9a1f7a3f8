using System;

public class DateTimeHelper
{
    public static int TimeEndOfDay()
    {
        DateTime now = GetTimeNow();
        DateTime endOfDay = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59, 999);
        // Seconds left until 23:59:59.999 local time, truncated; e.g. 23:00:00 gives 3599.
        return (int)(endOfDay - now).TotalSeconds;
    }

    public static DateTime GetTimeNow()
    {
        return DateTime.Now;
    }

    /// <summary>
    /// Today as a count of days, so two values are equal only on the same date.
    /// </summary>
    public static int GetDayNumber()
    {
        return (GetTimeNow().Date - DateTime.MinValue).Days;
    }

    public static DateTime GetTimeNow(long ticks)
    {
        return new DateTime(ticks);
    }
}
