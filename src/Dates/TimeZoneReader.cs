using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalrivel.Utils.Dates;

/// <summary>
/// A .NET component used to read time zone data from the underlying OS.
/// </summary>
public class TimeZoneReader : Interfaces.ITimeZoneReader
{
    /// <summary>
    /// A wrapper around System.TimeZoneInfo.GetSystemTimeZones(), which returns a non testable data type.
    /// </summary>
    /// <returns>A list of TimeZoneInfo objects.</returns>
    public IList<TimeZoneInfo> GetTimeZoneList()
    {
        return System.TimeZoneInfo.GetSystemTimeZones().ToList();
    }

    /// <summary>
    /// Determines if a time zone ID is valid or not.
    /// </summary>
    /// <param name="timeZoneId">The Id of TimeZoneInfo to determine if it is valid or not.</param>
    /// <returns>True if it is valid, false if not.</returns>
    public bool IsValidId(string timeZoneId)
    {
        if (string.IsNullOrWhiteSpace(timeZoneId)) return false;

        // Queries the OS time-zone list on every call, and the Id comparison is case-sensitive.
        return GetTimeZoneList().Any(x => x.Id == timeZoneId);
    }
}
