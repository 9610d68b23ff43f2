using System;
using System.Globalization;

namespace Ixriren.Framework.Tools
{
	/// <summary>
	/// Structure semblable à DateTimeFormatInfo, cependant, ses
	/// composants sont tous délimités, en lecture/ecriture et il n'y
	/// a pas de problèmes de culture.
	/// </summary>
	public class WeekData
    {
		/// <summary>
		/// The three parts are stored as given, with no range check, so any int is kept, including
		/// zero and negative values.
		/// </summary>
		private int computedYear, weekOfYear, dayOfWeek;

		/// <summary>
		/// Gets or sets computed year !?
		/// </summary>
		/// <devdoc>
		/// Gets or sets computed year !?
		/// </devdoc>
		public int ComputedYear
        {
			get { return computedYear; }
			set { computedYear = value; }
		}

		/// <summary>
		/// Gets or sets week of year number
		/// </summary>
		/// <devdoc>
		/// Gets or sets week of year number
		/// </devdoc>
		public int WeekOfYear {
			get { return weekOfYear; }
			set { weekOfYear = value; }
		}

		/// <summary>
		/// Gets or sets day of week number
		/// </summary>
		/// <devdoc>
		/// Gets or sets day of week number
		/// </devdoc>
		public int DayOfWeek {
			get { return dayOfWeek; }
			set { dayOfWeek = value; }
		}

		/// <summary>
		/// Init a new instance of WeekData class.
		/// </summary>
		/// <devdoc>
		/// Init a new instance of WeekData class.
		/// </devdoc>
		public WeekData(int computedYear, int weekOfYear, int dayOfWeek) {
			this.computedYear = computedYear;
			this.weekOfYear = weekOfYear;
			this.dayOfWeek = dayOfWeek;
		}

		/// <summary>
        /// Gets a value indicating whether first is equal of second
		/// </summary>
		/// <devdoc>
		/// Compares right and lefts week data operands. This method is the equal operator.
		/// </devdoc>
		public static bool operator ==(WeekData first, WeekData second) {
            // A null left operand gives true only when the right operand is null too. A
            // null right operand reaches Equals, which returns false.
            if ((object)first == null)
                return (object)second == null;
			return first.Equals(second);
		}

		/// <summary>
        /// Gets a value indicating whether first is not equal of second
		/// </summary>
		/// <devdoc>
		/// Compares right and lefts week data operands. This method is the different operator.
		/// </devdoc>
		public static bool operator !=(WeekData first, WeekData second) {
            // A null left operand gives true only when the right operand is not null, so != is
            // always the opposite of ==.
            if ((object)first == null)
                return (object)second != null;
			return !first.Equals(second);
		}

		/// <summary>
		/// Returns true if Object v equals this instance
		/// </summary>
		/// <devdoc>
		/// Determines whether two WeekData are equal.
		/// </devdoc>
		public override bool Equals(object obj) {
			// The exact runtime type must match, so an instance of a subclass is never equal to a
			// plain WeekData with the same parts.
			if (obj == null || GetType() != obj.GetType())
				return false;

			WeekData wd = obj as WeekData;
            if (wd == null)
                return false;

			// Two instances are equal only when all three parts match.
			return (wd.DayOfWeek == DayOfWeek) && (wd.ComputedYear == ComputedYear) && (wd.WeekOfYear == WeekOfYear);
		}

		/// <summary>
		/// Returns the HashCode for this object.
		/// </summary>
		public override int GetHashCode() {
			// XOR ignores field order, so y1 w2 d3 and y3 w2 d1 get the same hash. They still
			// compare unequal.
			return DayOfWeek.GetHashCode() ^ ComputedYear.GetHashCode() ^ WeekOfYear.GetHashCode();
		}

		/// <devdoc>
		/// Used for string convertible without converter
		/// </devdoc>
		public override string ToString() {
			// Formatting uses the current culture, so the digits can vary by machine. Example
			// output: "y2015 w3 d7".
			return string.Format(CultureInfo.CurrentCulture, "y{0} w{1} d{2}", ComputedYear, WeekOfYear, DayOfWeek);
		}
	}
}
