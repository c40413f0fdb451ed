using System;

namespace Raltalin.Utilities
{
    /// <summary>Dates are kept as day numbers within a year: 1 January is day 1, 1 February day 32.</summary>
    public static class CalenderUtility
    {
        private static readonly string[] Months =
        {
            "januari", "februari", "mars", "april", "maj", "juni", "juli", "augusti", "september", "oktober", "november", "december"
        };

        public static int GetLastDayInYear(int year)
        {
            return DateTime.IsLeapYear(year) ? 366 : 365;
        }

        /// <summary>
        /// The first and last day of the named month (Swedish, any letter case); any other text, such as
        /// "Hela året", gives the whole year.
        /// </summary>
        public static void GetStartAndEndDayForMonth(int year, string month, out int fromDay, out int toDay)
        {
            int index = Array.IndexOf(Months, month.Trim().ToLowerInvariant());
            if (index < 0)
            {
                fromDay = 1;
                toDay = GetLastDayInYear(year);
                return;
            }
            var first = new DateTime(year, index + 1, 1);
            fromDay = first.DayOfYear;
            toDay = first.AddMonths(1).AddDays(-1).DayOfYear;
        }

        public static DateTime GetDateFromYearAndDay(int year, int dayOfYear)
        {
            return new DateTime(year, 1, 1).AddDays(dayOfYear - 1);
        }
    }
}
