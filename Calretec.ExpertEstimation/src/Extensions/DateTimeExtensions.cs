using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Extensions;

/// <summary>
/// Provides information for calendars which can be used by ProjectExpert
/// </summary>
public static class DateTimeExtensions
{
    /// <summary>
    /// Determines whether the specified date is a non working day for the specified calendar
    /// </summary>
    /// <param name="date">The date</param>
    /// <param name="calendar">The calendar containing the working day and non-working day information</param>
    /// <returns></returns>
    public static bool IsNonWorkDay(this DateTime date, CalendarDto calendar)
    {
        return calendar.GetNonWorkingDays().Contains(date) || (((int)date.DayOfWeek.ToWeekday() & (int)calendar.WorkingDays) == 0);
    }

    /// <summary>
    /// Gets the non working days for the specified calendar.
    /// </summary>
    /// <param name="calendar"></param>
    /// <returns></returns>
    public static ISet<DateTime> GetNonWorkingDays(this CalendarDto calendar)
    {
        var nonWorkingDays = new HashSet<DateTime>();

        foreach (var nonWorkingDay in calendar.NonWorkingDays)
        {
            for (DateTime date = nonWorkingDay.StartDate; date <= nonWorkingDay.FinishDate; date = date.AddDays(1))
            {
                nonWorkingDays.Add(date);
            }
        }

        return nonWorkingDays;
    }

    /// <summary>
    /// Converts a DateTime to a string to be used as a Framework element name.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string ToFrameworkElementName(this DateTime value)
    {
        return "_" + value.ToString("yyyyMMdd");
    }

    /// <summary>
    /// Adds the cash flow period.
    /// </summary>
    /// <param name="date">The date.</param>
    /// <param name="periodLength">Length of the period.</param>
    /// <param name="negate">if set to <c>true</c> [negate].</param>
    /// <returns></returns>
    /// <exception cref="System.Exception">Unexpected CashFlowPeriodLength value encountered</exception>
    public static DateTime AddCashFlowPeriod(this DateTime date, CashFlowPeriodLength periodLength, bool negate = false)
    {
        switch (periodLength)
        {
            case CashFlowPeriodLength.Day:
                return date.AddDays(negate ? -1 : 1);
            case CashFlowPeriodLength.Week:
                return date.AddDays(negate ? -7 : 7);
            case CashFlowPeriodLength.Fortnight:
                return date.AddDays(negate ? -14 : 14);
            case CashFlowPeriodLength.Month:
                return date.AddMonths(negate ? -1 : 1);
            case CashFlowPeriodLength.Quarter:
                return date.AddMonths(negate ? -3 : 3);
            case CashFlowPeriodLength.HalfYear:
                return date.AddMonths(negate ? -6 : 6);
            case CashFlowPeriodLength.Year:
                return date.AddYears(negate ? -1 : 1);
        }
        throw new System.Exception("Unexpected CashFlowPeriodLength value encountered");
    }

    /// <summary>
    /// Converts the DateTime to an exportable format (ie no trailing milliseconds or milliseconds passing midnight).
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string ToExportableFormat(this DateTime value)
    {
        return value.ToString("dd-MM-yyyy HH:mm:ss");
    }

    /// <summary>
    /// Converts the DateTime to an exportable format (ie no trailing milliseconds or milliseconds passing midnight).
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string ToExportableFormat(this DateTime? value)
    {
        return value == null ? string.Empty : value.Value.ToExportableFormat();
    }

    /// <summary>
    /// Converts the DateTimeOffset to an exportable format (ie no trailing milliseconds or milliseconds passing midnight).
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string ToExportableFormat(this DateTimeOffset value)
    {
        return value.ToString("dd-MM-yyyy HH:mm:ss");
    }

    /// <summary>
    /// Converts the DateTimeOffset to an exportable format (ie no trailing milliseconds or milliseconds passing midnight).
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string ToExportableFormat(this DateTimeOffset? value)
    {
        return value == null ? string.Empty : value.Value.ToExportableFormat();
    }

    /// <summary>
    /// Converts a <see cref="DayOfWeek"/> to the flag-driven <see cref="Weekdays"/> enumeration.
    /// </summary>
    /// <param name="dayOfWeek">The day of week</param>
    /// <returns></returns>
    public static Weekdays ToWeekday(this DayOfWeek dayOfWeek)
    {
        switch (dayOfWeek)
        {
            case DayOfWeek.Sunday:
                return Weekdays.Sunday;
            case DayOfWeek.Monday:
                return Weekdays.Monday;
            case DayOfWeek.Tuesday:
                return Weekdays.Tuesday;
            case DayOfWeek.Wednesday:
                return Weekdays.Wednesday;
            case DayOfWeek.Thursday:
                return Weekdays.Thursday;
            case DayOfWeek.Friday:
                return Weekdays.Friday;
            case DayOfWeek.Saturday:
                return Weekdays.Saturday;
        }
        throw new System.Exception("Unexpected DayOfWeek value encountered");
    }

    /// <summary>
    /// Returns a value indicating whether the specified date is a non-working day for the specified calendar
    /// </summary>
    /// <param name="date">The date.</param>
    /// <param name="workingDays">The working days.</param>
    /// <param name="nonWorkingDays">The non working days.</param>
    /// <returns><c>true</c> if the specified date is a working day, otherwise <c>false</c></returns>
    public static bool IsWorkingDay(this DateTime date, Weekdays workingDays, ISet<DateTime> nonWorkingDays)
    {
        // sanity check
        if (nonWorkingDays.Contains(date))
            return false;

        // determine if it is one of the working days
        return workingDays.HasFlag(date.DayOfWeek.ToWeekday());
    }

    /// <summary>
    /// Gets the duration between the two dates, using the calendar.
    /// </summary>
    /// <param name="value">The instance.</param>
    /// <param name="workingDays"></param>
    /// <param name="nonWorkingDays">An optional calendar which is used to determine the number of days. Only working days are counted.</param>
    /// <returns>The number of days between the two dates.</returns>
    public static TimeSpan GetTotalDays(this IHaveADateRange value, Weekdays workingDays, ISet<DateTime> nonWorkingDays)
    {
        int count = 0;
        // calculate the total number of days
        for (DateTime date = value.StartDate; date < value.FinishDate; date = date.AddDays(1))
        {
            if (date.IsWorkingDay(workingDays, nonWorkingDays))
                count += 1;
        }
        return TimeSpan.FromDays(count);
    }

    /// <summary>
    /// Gets the last working date.
    /// </summary>
    /// <param name="start">The start date.</param>
    /// <param name="days">The number of working days.</param>
    /// <param name="workingDays">The working days.</param>
    /// <param name="nonWorkingDays">The non working days.</param>
    /// <returns></returns>
    public static DateTime GetLastWorkingDate(this DateTime start, int days, Weekdays workingDays, ISet<DateTime> nonWorkingDays)
    {
        // calculate the total number of days
        DateTime date = start;
        while (days > 0)
        {
            if (date.IsWorkingDay(workingDays, nonWorkingDays))
                days--;
            date = date.AddDays(1);
        }

        return date;
    }

    /// <summary>
    /// Snaps the date to the current date, ignoring the time portion.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="snapMiddayToNextDay">if set to <c>true</c> then times after or equalling midday are snapped to the following day.</param>
    /// <returns></returns>
    public static DateTime SnapToDate(this DateTime value, bool snapMiddayToNextDay = true)
    {
        var result = value.Date;
        if ((snapMiddayToNextDay && value.TimeOfDay.TotalHours >= 12) || (!snapMiddayToNextDay && value.TimeOfDay.TotalHours > 12)) //we need to add 1 extra day to handle the times returned by ProjectSchedule
            result = result.AddDays(1);
        return result;
    }

    /// <summary>
    /// Get quarter number for the date
    /// </summary>
    /// <param name="value"></param>
    /// <returns>quarter number</returns>
    public static int GetQuarter(this DateTime value)
    {
        return (value.Month - 1) / 3 + 1;
    }

    /// <summary>
    /// Get half year number for tha date.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static int GetHalfYear(this DateTime value)
    {
        if (value.Month <= 6)
            return 1;

        return 2;
    }

    public static IEnumerable<DateTime> DateIterator(this DateTime startDate, DateTime endDate)
    {
        for (; startDate.Date <= endDate.Date; startDate = startDate.AddDays(1))
        {
            yield return startDate;
        }
    }
}
