/*
 * Tests whether a date is the last day of a cash flow display period, so callers can tell when a
 * day closes a bucket of the chosen length. Weeks and fortnights both end on a Saturday, months on
 * the last calendar day, and quarters and half-years on the last day of their closing month.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class CashFlowDisplayPeriodExtensions
    {
        /// <summary>
        /// Determine if the date falls on the end of the given display period
        /// </summary>
        public static bool IsEndOfPeriod(this CashFlowDisplayPeriod displayPeriod, DateTime date)
        {
            switch (displayPeriod)
            {
                case CashFlowDisplayPeriod.Days:
                    return true;
                case CashFlowDisplayPeriod.Weeks:
                    return date.DayOfWeek == DayOfWeek.Saturday;
                case CashFlowDisplayPeriod.Fortnights:
                    // Fortnights use the same test as weeks, so every Saturday returns true;
                    // nothing here tracks which week of a pair the date falls in.
                    return date.DayOfWeek == DayOfWeek.Saturday;
                case CashFlowDisplayPeriod.Months:
                    // DaysInMonth accounts for leap years, so in a leap year February ends on day
                    // 29 and day 28 returns false.
                    return date.Day == DateTime.DaysInMonth(date.Year, date.Month);
                case CashFlowDisplayPeriod.Quarterly:
                    return new [] { 3, 6, 9, 12 }.Contains(date.Month) &&
                            date.Day == DateTime.DaysInMonth(date.Year, date.Month);
                case CashFlowDisplayPeriod.Bianually:
                    return new[] { 6, 12 }.Contains(date.Month) &&
                           date.Day == DateTime.DaysInMonth(date.Year, date.Month);
                case CashFlowDisplayPeriod.Yearly:
                    // This compares the whole DateTime, so 31 December with a non-zero time of day
                    // returns false, unlike the month-based cases, which look only at the day.
                    return date == new DateTime(date.Year, 12, 31);
                default:
                    // An enum value with no case here throws instead of returning false.
                    throw new ArgumentOutOfRangeException(nameof(displayPeriod), displayPeriod, null);
            }
        }
    }
}
