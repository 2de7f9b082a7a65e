using System;

namespace Zalrivel.Utils.Dates.Interfaces;

/// <summary>
/// A utility class for handling routine date operations.
/// </summary>
public interface IDateUtils
{
    /// <summary>
    /// Creates a new date object with seconds set to 0.  This can be useful for quick comparisons where seconds don't play a part.
    /// </summary>
    /// <param name="dateTime">Datetime value that datetime.(second) will be set to 0 on.</param>
    /// <param name="kind">Optional parameter in the event you want to change the datetime's 'kind' property.</param>
    /// <returns>A new datetime object.</returns>
    DateTime DropSeconds(DateTime dateTime, DateTimeKind? kind = null);

    /// <summary>
    /// Given a date and a time, returns a single datetime where the date contains the time info as well.
    /// </summary>
    /// <param name="date">A date for the date part of the datatime to return.</param>
    /// <param name="time">A time for the time part of the datetime to return.</param>
    /// <param name="kind">Optional parameter in the event you want to change the datetime's 'kind' property.</param>
    /// <returns>A single datetime with potentially date and time info.</returns>
    DateTime GetCombined(DateTime date, DateTime time, DateTimeKind? kind = null);

    /// <summary>
    /// Gets a DateTime representing the first day of the month.  This can be useful when performing certain date operations.
    /// </summary>
    /// <param name="dateTime">The date you would like to get the first day of the month for.</param>
    /// <param name="kind">Optional parameter in the event you want to change the datetime's 'kind' property.</param>
    /// <returns>A date representing the first day of the month.</returns>
    DateTime GetFirstDayOfMonth(DateTime dateTime, DateTimeKind? kind = null);

    /// <summary>
    /// Returns a DateTime representing the first day of a week that encompasses the specified date.  The DayOfWeek
    /// property of this method will always be Sunday.
    /// </summary>
    DateTime GetFirstDayOfWeek(DateTime dateTime);

    /// <summary>
    /// Gets the number of months between two date values.  Will always return a positive result.
    /// </summary>
    /// <param name="date1">A date to be compared to another date.</param>
    /// <param name="date2">A date to be compared to another date.</param>
    /// <returns>The number of months between the two passed in dates.</returns>
    int GetMonthDiff(DateTime date1, DateTime date2);

    /// <summary>
    /// Serves as a wrapper for DateTime.UtcNow.  By using this method, it is more testable versus crawling the codebase and
    /// changing DateTime.UtcNow into some other operation.
    /// </summary>
    DateTime GetUtcNow();
}
