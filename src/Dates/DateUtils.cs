using System;
using Zalrivel.Utils.Dates.Interfaces;

namespace Zalrivel.Utils.Dates
{
    /// <summary>
    /// A utility class for handling routine date operations.
    /// </summary>
    public class DateUtils : IDateUtils
    {
        #region public virtual methods

        /// <summary>
        /// Creates a new date object with seconds set to 0.  This can be useful for quick comparisons where seconds don't play a part.
        /// </summary>
        /// <param name="dateTime">Datetime value that datetime.(second) will be set to 0 on.</param>
        /// <param name="kind">Optional parameter in the event you want to change the datetime's 'kind' property.</param>
        /// <returns>A new datetime object.</returns>
        public DateTime DropSeconds(DateTime dateTime, DateTimeKind? kind = null)
        {
            // Milliseconds are also dropped, since they are not passed to the constructor.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0, kind ?? dateTime.Kind);
        }

        /// <summary>
        /// Given a date and a time, returns a single datetime where the date contains the time info as well.
        /// </summary>
        /// <param name="date">A date for the date part of the datatime to return.</param>
        /// <param name="time">A time for the time part of the datetime to return.</param>
        /// <param name="kind">Optional parameter in the event you want to change the datetime's 'kind' property.</param>
        /// <returns>A single datetime with potentially date and time info.</returns>
        public virtual DateTime GetCombined(DateTime date, DateTime time, DateTimeKind? kind = null)
        {
            // Milliseconds from time are lost, and the kind falls back to date's kind.
            return new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, kind ?? date.Kind);
        }

        /// <summary>
        /// Gets a DateTime representing the first day of the month.  This can be useful when performing certain date operations.
        /// </summary>
        /// <param name="dateTime">The date you would like to get the first day of the month for.</param>
        /// <param name="kind">Optional parameter in the event you want to change the datetime's 'kind' property.</param>
        /// <returns>A date representing the first day of the month.</returns>
        public virtual DateTime GetFirstDayOfMonth(DateTime dateTime, DateTimeKind? kind = null)
        {
            // Keeps the time of day, so 15 March 14:30 becomes 1 March 14:30, not midnight.
            return new DateTime(dateTime.Year, dateTime.Month, 1, dateTime.Hour, dateTime.Minute, dateTime.Second, kind ?? dateTime.Kind);
        }

        /// <summary>
        /// Returns a DateTime representing the first day of a week that encompasses the specified date.  The DayOfWeek
        /// property of this method will always be Sunday.
        /// </summary>
        public virtual DateTime GetFirstDayOfWeek(DateTime dateTime)
        {
            DateTime date = dateTime;
            // Steps back at most six days; a Sunday input is returned as it is, with its time
            // unchanged.
            while (date.DayOfWeek != DayOfWeek.Sunday)
                date = date.AddDays(-1);
            return date;
        }
        /// <summary>
        /// Gets the number of months between two date values.  Will always return a positive result.
        /// </summary>
        /// <param name="date1">A date to be compared to another date.</param>
        /// <param name="date2">A date to be compared to another date.</param>
        /// <returns>The number of months between the two passed in dates.</returns>
        public virtual int GetMonthDiff(DateTime date1, DateTime date2)
        {
            // The earlier date is taken from the later one, which keeps the result non-negative.
            DateTime laterDate = date1 > date2 ? date1 : date2;
            DateTime earlierDate = date1 > date2 ? date2 : date1;

            // Only calendar months count: 31 Jan to 1 Feb gives 1, and 1 Jan to 31 Jan gives 0.
            return ((laterDate.Year - earlierDate.Year) * 12) + laterDate.Month - earlierDate.Month;
        }

        /// <summary>
        /// Serves as a wrapper for DateTime.UtcNow.  By using this method, it is more testable versus crawling the codebase and
        /// changing DateTime.UtcNow into some other operation.
        /// </summary>
        public virtual DateTime GetUtcNow()
        {
            return DateTime.UtcNow;
        }

        #endregion public virtual methods
    }
}
