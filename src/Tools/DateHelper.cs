using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Ixriren.Framework.Tools
{
    /// <summary>
    /// Date Helper.
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// Initialised before DefaultWeekDef because static field initialisers run in textual
        /// order; swapping the two lines would make the default lookup read a null dictionary.
        /// </summary>
        private static Dictionary<string, WeekNumberParameters> _wellKnownWeekDefs = populateWellKnownDelphiWeekDef();
        /// <summary>
        /// Monday as first day and the first four-day week as week 1.
        /// </summary>
        private static WeekNumberParameters DefaultWeekDef = WellKnownWeekNumberParameters["WeekDefMon4thJan"];

        /// <summary>
        /// Gets Well know weeknumber parameters.
        /// </summary>
        public static Dictionary<string, WeekNumberParameters> WellKnownWeekNumberParameters
        {
            get
            {
                return _wellKnownWeekDefs;
            }
        }

        /// <summary>
        /// default weeks.
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, WeekNumberParameters> populateWellKnownDelphiWeekDef()
        {
            return new Dictionary<string, WeekNumberParameters>()
            {
                { "WeekDefUKTaxWeeks", new WeekNumberParameters(DayOfWeek.Friday,CalendarWeekRule.FirstDay,new UKTaxWeeksCalendar()) },
                { "WeekDefSun1stJan", new WeekNumberParameters(DayOfWeek.Sunday,CalendarWeekRule.FirstDay) },
                { "WeekDefMon1stJan", new WeekNumberParameters(DayOfWeek.Monday,CalendarWeekRule.FirstDay) },
                { "WeekDefMon4thJan", new WeekNumberParameters(DayOfWeek.Monday,CalendarWeekRule.FirstFourDayWeek) },
                { "WeekDefMon7thJan", new WeekNumberParameters(DayOfWeek.Monday,CalendarWeekRule.FirstFullWeek) },
                { "WeekDefSat1stJan", new WeekNumberParameters(DayOfWeek.Saturday,CalendarWeekRule.FirstDay) },
                { "WeekDefSun4thJan", new WeekNumberParameters(DayOfWeek.Sunday,CalendarWeekRule.FirstFourDayWeek) },
                { "WeekDefSun7thJan", new WeekNumberParameters(DayOfWeek.Sunday,CalendarWeekRule.FirstFullWeek) },
                { "WeekDefSat4thJan", new WeekNumberParameters(DayOfWeek.Saturday,CalendarWeekRule.FirstFourDayWeek) },
                { "WeekDefSat7thJan", new WeekNumberParameters(DayOfWeek.Saturday,CalendarWeekRule.FirstFullWeek) },
            };
        }

        /// <summary>
        /// Week Data from Datetime.
        /// </summary>
        /// <param name="date">Datetime.</param>
        /// <returns>WeekData</returns>
        public static WeekData DateToWeek(DateTime date)
        {
            int year, week, day;
            DateToWeek(date, out year, out week, out day);
            return new WeekData(year, week, day);
        }


        /// <summary>
        /// Week Data from Datetime and the week number rule.
        /// </summary>
        /// <param name="date">Datetime.</param>
        /// <param name="weekDefinition">Weeknumber Paramers.</param>
        /// <returns>WeekData</returns>
        public static WeekData DateToWeek(DateTime date, WeekNumberParameters weekDefinition)
        {
            int year, week, day;
            DateToWeek(date, out year, out week, out day, weekDefinition);
            return new WeekData(year, week, day);
        }

        /// <summary>
        /// Dates to week.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="year">The year.</param>
        /// <param name="week">The week.</param>
        /// <param name="day">The day.</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        public static void DateToWeek(DateTime date, out int year, out int week, out int day)
        {
            DateToWeek(date, out year, out week, out day, DefaultWeekDef);
        }

        /// <summary>
        /// Dates to week.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="year">The year.</param>
        /// <param name="week">The week.</param>
        /// <param name="day">The day.</param>
        /// <param name="weekDefinition">The week definition.</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        public static void DateToWeek(DateTime date, out int year, out int week, out int day, WeekNumberParameters weekDefinition)
        {
            if (weekDefinition == null)
            {
                throw new ArgumentNullException("weekDefinition");
            }

            var ukWeekDefinition = weekDefinition.Calendar as UKTaxWeeksCalendar;
            if (ukWeekDefinition != null)
            {
                // The tax calendar numbers days 1..7 from the weekday of 6 April rather than from
                // the definition's first day.
                day = ukWeekDefinition.GetDayOfWeekAsInt(date);
            }
            else
            {
                day = weekDefinition.ConvertDayOfWeekToInt(weekDefinition.Calendar.GetDayOfWeek(date));
            }
            // Year and week depend on day, so day has to be computed first.
            GetYearAndWeek(date, day, weekDefinition, out year, out week);
        }

        /// <summary>
        /// Gets the year and week.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="day">The day.</param>
        /// <param name="weekDefinition">The week definition.</param>
        /// <param name="year">The year.</param>
        /// <param name="week">The week.</param>
        private static void GetYearAndWeek(DateTime date, int day, WeekNumberParameters weekDefinition, out int year, out int week)
        {
            year = weekDefinition.Calendar.GetYear(date);
            week = weekDefinition.Calendar.GetWeekOfYear(date, weekDefinition.CalendarWeekRule, weekDefinition.FirstDayOfWeek);
            // Week 52 or 53 from the calendar can belong to a neighbouring year, depending on
            // where the week containing date started.
            if (week > 51)
            {
                if (isLastWeekOfThePreviousYear(day, date, weekDefinition))
                {
                    year--;
                }
                else if (isFirstWeekOfTheNextYear(day, date, weekDefinition))
                {
                    year++;
                    // For example, a week that starts late in December but is counted as the next
                    // year's week 1.
                    week = 1;
                }
            }
            else if (week == 1 && isLastWeekOfThePreviousYear(day, date, weekDefinition))
            {
                year--;
                week = 53;
            }
        }

        /// <summary>
        /// Determines whether [is first week of the next year] [the specified day].
        /// </summary>
        /// <param name="day">The day.</param>
        /// <param name="date">The date.</param>
        /// <param name="weekDefinition">The week definition.</param>
        /// <returns>
        ///   <c>true</c> if [is first week of the next year] [the specified day]; otherwise, <c>false</c>.
        /// </returns>
        private static bool isFirstWeekOfTheNextYear(int day, DateTime date, WeekNumberParameters weekDefinition)
        {
            // date minus day, where day counts from 1, falls on the day before the week starts.
            var firstDay = date.AddDays(-day);
            if (date.Month == 12 && firstDay.Month == 12 && firstDay.Day > weekDefinition.FirstDayOfTheLastWeek)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is last week of the previous year] the specified day.
        /// </summary>
        /// <param name="day">The day.</param>
        /// <param name="date">The date.</param>
        /// <param name="weekDefinition">The week definition.</param>
        /// <returns>
        ///   <c>true</c> if [is last week of the previous year] [the specified day]; otherwise, <c>false</c>.
        /// </returns>
        private static bool isLastWeekOfThePreviousYear(int day, DateTime date, WeekNumberParameters weekDefinition)
        {
            var firstDay = date.AddDays(-day);
            // A January date whose week began on or before FirstDayOfTheLastWeek in December is
            // counted as part of the previous year.
            if (date.Month == 1 && firstDay.Month == 12 && firstDay.Day < weekDefinition.FirstDayOfTheLastWeek + 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// WeekNumber on the date and year out to be compliant with Gestion Integre implementation.
        /// </summary>
        /// <param name="date">Date time.</param>
        /// <param name="year">year.</param>
        /// <returns>Int</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#", Justification = "Conformité à l'implementation Delphi")]
        public static int WeekNumber(DateTime date, out int year)
        {
            return internalWeekNumber(date, out year, true);
        }

        /// <summary>
        /// WeekNumber on the date out to be compliant with Gestion Integre implementation.
        /// </summary>
        /// <param name="date">Date time.</param>
        /// <param name="year">year.</param>
        /// /// <param name="includeWeek53">if set to <c>true</c> [include week53].</param>
        /// <returns>Int</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#", Justification = "Conformité à l'implementation Delphi")]
        public static int WeekNumber(DateTime date, out int year, bool includeWeek53)
        {
            return internalWeekNumber(date, out year, includeWeek53);
        }

        /// <summary>
        /// WeekNumber to be compliant with Gestion Integre implementation.
        /// </summary>
        /// <param name="date">Date time.</param>
        /// <returns>Int</returns>
        public static int WeekNumber(DateTime date)
        {
            int year;
            return internalWeekNumber(date, out year, true);
        }

        /// <summary>
        /// WeekNumber to be compliant with Gestion Integre implementation.
        /// </summary>
        /// <param name="date">Date time.</param>
        /// <param name="includeWeek53">if set to <c>true</c> [include week53].</param>
        /// <returns>Int</returns>
        public static int WeekNumber(DateTime date, bool includeWeek53)
        {
            int year;
            return internalWeekNumber(date, out year, includeWeek53);
        }
                
        /// <summary>
        /// Internals the week number.
        /// </summary>
        /// <param name="t">The t.</param>
        /// <param name="year">The year.</param>
        /// <param name="includeWeek53">if set to <c>true</c> [include week53].</param>
        /// <returns></returns>
        private static int internalWeekNumber(DateTime t, out int year, bool includeWeek53)
        {
            WeekData dt = DateToWeek(t);
            if (dt.WeekOfYear == 0)
            {
                // Week 0 is resolved from the last day of the previous year.
                dt.WeekOfYear = WeekNumber(new DateTime(dt.ComputedYear - 1, 12, 31), out year);
            }
            else if (dt.WeekOfYear == 53 && !includeWeek53 && DateToWeek(new DateTime(dt.ComputedYear, 12, 31)).DayOfWeek < 5)
            {
                // That week 1 belongs to the next year.
                dt.WeekOfYear = 1;
                dt.ComputedYear++;
            }
            year = dt.ComputedYear;
            return dt.WeekOfYear;
        }
    } // class

    class UKTaxWeeksCalendar : GregorianCalendar
    {
        int firstMonth = 4;
        int firstDay = 6;

        private DateTime newYearsDay(DateTime t)
        {
            // 6 April is the start of the tax year; for example, 5 April 2020 belongs to the year
            // that started on 6 April 2019.
            return new DateTime((t.Month < firstMonth || t.Month == firstMonth && t.Day < firstDay) ? t.Year - 1 : t.Year, firstMonth, firstDay);
        }

        public override int GetWeekOfYear(DateTime time, System.Globalization.CalendarWeekRule rule, DayOfWeek firstDayOfWeek)
        {
            // The first 7 days starting 6 April are week 1; for example, 20 April is 14 days in,
            // so 14 / 7 + 1 = 3.
            return (time - newYearsDay(time)).Days / 7 + 1;
        }
        public override int GetYear(DateTime time)
        {
            return newYearsDay(time).Year;
        }

        public int GetDayOfWeekAsInt(DateTime time)
        {
            // Days are numbered 1..7 from 6 April; for example, 13 April gives 7 % 7 + 1 = 1.
            return ((time - newYearsDay(time)).Days % 7) + 1 ;
        }
    }
} // namespace
