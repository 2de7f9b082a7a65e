using System;

namespace Zalrivel.Utils.Dates
{
    /// <summary>
    /// A simple data-holder class used to transmit a range of dates.
    /// </summary>
    public class DateRange
    {
        #region public properties

        /// <summary>
        /// Both ends are nullable, and the class does not check that Start comes before End.
        /// </summary>
        public DateTime? Start { get; set; }

        public DateTime? End { get; set; }

        #endregion public properties
    }
}
