/*
 * Extension methods that return month and year boundaries of a DateTime, dropping its time of day.
 * LastDayOfYear alone returns the year's final tick, 23:59:59.9999999 on its last day, instead of
 * midnight.
 */
using System;

namespace DB.Extension
{
    public static class DateTimeDayOfMonthExtensions
    {
        public static DateTime FirstDayOfMonth(this DateTime value)
        {
            return new DateTime(value.Year, value.Month, 1);
        }

        public static DateTime LastDayOfMonth(this DateTime value)
        {
            // DaysInMonth accounts for leap years, so February gives 29 or 28.
            return new DateTime(value.Year, value.Month, DateTime.DaysInMonth(value.Year, value.Month));
        }

        public static DateTime FirstDayOfYear(this DateTime value)
        {
            return new DateTime(value.Year, 1, 1);
        }

        public static DateTime LastDayOfYear(this DateTime value)
        {
            var d = new DateTime(value.Year, 1, 1);

            // In year 9999, AddYears(1) throws ArgumentOutOfRangeException.
            return d.AddYears(1).AddTicks(-1);
        }
    }
}
