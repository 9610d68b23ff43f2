using System;
using System.Globalization;

namespace Ixriren.Framework.Tools {
	/// <summary>
	/// Defines various parameters governing the conversion of DateTime to int
	/// using ISO 8601 strategy (week number calculation for specific phases of year)
	/// </summary>
	/// <devdoc>
	/// Defines various parameters governing the conversion of DateTime to int
	/// using ISO 8601 strategy (week number calculation for specific phases of year)
	/// </devdoc>
	public class WeekNumberParameters {
        /// <summary>
        /// The Gregorian calendar is the default. Only the internal constructor or setter replaces
        /// it.
        /// </summary>
        private Calendar _calendar = new GregorianCalendar();

		#region Properties
		/// <summary>
		/// Governs number of week calculation strategy.
		/// </summary>
		/// <devdoc>
		/// Governs number of week calculation strategy.
		/// </devdoc>
		public CalendarWeekRule CalendarWeekRule { get; private set; }

		/// <summary>
		/// First day of week
		/// </summary>
		/// <devdoc>
		/// First day of week
		/// </devdoc>
		public DayOfWeek FirstDayOfWeek { get; private set; }

		/// <summary>
		/// Gets or sets the calendar used in creation of WeekNumberHelper instance
		/// </summary>
		/// <devdoc>
		/// Gets or sets the calendar used in creation of WeekNumberHelper instance
		/// </devdoc>
		internal Calendar Calendar {
			get { return _calendar; }
			set { _calendar = value; }
		}

		/// <summary>
		/// This returns 24 for FirstDay, 27 for FirstFourDayWeek and 30 for any other rule.
		/// </summary>
		internal int FirstDayOfTheLastWeek {
			get {
				if (CalendarWeekRule == CalendarWeekRule.FirstDay)
					return 24;
				else if (CalendarWeekRule == CalendarWeekRule.FirstFourDayWeek)
					return 27;
				else
					return 30;
			}
		}
		#endregion Properties

		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public WeekNumberParameters(DayOfWeek firstDay, CalendarWeekRule rule) {
			CalendarWeekRule = rule;
			FirstDayOfWeek = firstDay;
		}

		/// <summary>
		/// Default constructor with calendar
		/// </summary>
		internal WeekNumberParameters(DayOfWeek firstDay, CalendarWeekRule rule, Calendar cal) {
			CalendarWeekRule = rule;
			FirstDayOfWeek = firstDay;
			Calendar = cal;
		}
		#endregion Constructors

		#region Methods
		/// <summary>
		/// The result is a day number from 1 to 7, counted from FirstDayOfWeek. With Monday first,
		/// Sunday gives 0 - 1 + 1 = 0, which maps to 7, and Monday gives 1.
		/// </summary>
		internal int ConvertDayOfWeekToInt(DayOfWeek d) {
			// Offset
			int result = (int)d - (int)FirstDayOfWeek + 1;

			// Modulo
			result = NSetModulo(result);

			// Number of day
			return result == 0 ? 7 : result;
		}

		/// <summary>
		/// The input lies between -5 and 7 for valid DayOfWeek values. A negative value wraps
		/// forward: -3 gives (7 - 3) % 7 = 4. Zero gives 0.
		/// </summary>
		private static int NSetModulo(int day) {
			if (day <= 0)
				return (7 - Math.Abs(day)) % 7;
			else
				return day % 7;
		}
		#endregion Methods
	}
}
