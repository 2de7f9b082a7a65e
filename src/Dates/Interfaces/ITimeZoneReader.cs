using System;
using System.Collections.Generic;

namespace Zalrivel.Utils.Dates.Interfaces;

/// <summary>
/// A .NET component used to read time zone data from the underlying OS.
/// </summary>
public interface ITimeZoneReader
{
    /// <summary>
    /// A wrapper around System.TimeZoneInfo.GetSystemTimeZones(), which returns a non testable data type.
    /// </summary>
    /// <returns>A list of TimeZoneInfo objects.</returns>
    IList<TimeZoneInfo> GetTimeZoneList();

    /// <summary>
    /// Determines if a time zone ID is valid or not.
    /// </summary>
    /// <param name="timeZoneId">The Id of TimeZoneInfo to determine if it is valid or not.</param>
    /// <returns>True if it is valid, false if not.</returns>
    bool IsValidId(string timeZoneId);
}
