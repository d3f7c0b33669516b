/*
 * Moves a date to the Tuesday of its Sunday-to-Saturday week and keeps the time of day.
 */
using System;

namespace Jaltazo.Utils
{
    public static class DateTimeExtensions
    {
        public static DateTime GetTuesdayOfWeek(this DateTime @this)
        {
            // DayOfWeek runs from Sunday as 0 to Saturday as 6. So a Sunday moves forward two
            // days, and a Saturday moves back 2 - 6 = -4 days.
            if (@this.DayOfWeek == DayOfWeek.Tuesday) return @this;
            else return @this.AddDays(2 - (int) @this.DayOfWeek);
        }
    }
}
