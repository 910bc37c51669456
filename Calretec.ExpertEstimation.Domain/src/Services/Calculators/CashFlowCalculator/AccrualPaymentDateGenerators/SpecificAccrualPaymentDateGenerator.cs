/*
 * Produces one payment date for each week, month or year covering the range. A date sits
 * options.Days after the start of its period when Reference is Start, and that many days before
 * the period's end otherwise. Each branch also adds a date for the period after the range, and any
 * other Period value leaves the set empty.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.AccrualPaymentDateGenerators
{
    [AccrualPaymentDateGenerator(AccrualType.Specific)]
    public class SpecificAccrualPaymentDateGenerator : IAccrualPaymentDateGenerator
    {
        public ISet<DateTime> GenerateDates(DateRangeModel dateRange, ICashFlowScenarioAccrualOptions options)
        {
            var result = new HashSet<DateTime>();

            // Signing the offset lets each branch simply add it: forward from a period's start, or
            // backward from a period's end.
            var days = options.Reference == AccrualReference.Start
                ? options.Days
                : -options.Days;

            if (options.Period == AccrualPeriod.Week)
            {
                // Calculate the Target Day Of Week for the start date
                var targetDayOfWeek = (DayOfWeek) ((options.Reference == AccrualReference.Start ? 0 : 6) +
                                                   days);

                // Get the next target day of week on or after the start date
                var startDate = dateRange.StartDate;
                // DayOfWeek counts from Sunday as 0, so Start with Days 2 targets Tuesday and End
                // with Days 1 targets Friday (6 − 1). This walks forward to the first such day on
                // or after the range start.
                while (startDate.DayOfWeek != targetDayOfWeek)
                {
                    startDate = startDate.AddDays(1);
                }

                result.Add(startDate);

                var date = startDate;
                while (date <= dateRange.FinishDate)
                {
                    date = date.AddDays(7);
                    result.Add(date);
                }
            }
            else if (options.Period == AccrualPeriod.Month)
            {
                // Months run from the start month through the month after the finish month, so a
                // range spanning two months yields three dates.
                var startDate = new DateTime(dateRange.StartDate.Year, dateRange.StartDate.Month, 1);
                var endDate = new DateTime(dateRange.FinishDate.Year, dateRange.FinishDate.Month, 1).AddMonths(1);

                for (var dt = startDate; dt <= endDate; dt = dt.AddMonths(1))
                {
                    // Start gives day 1 + Days, and End gives the month's last day minus Days, so
                    // Days 2 in a 30-day month gives day 28. The DateTime constructor throws
                    // ArgumentOutOfRangeException if the result falls outside the month.
                    var monthDay = (options.Reference == AccrualReference.Start
                                       ? 1
                                       : DateTime.DaysInMonth(dt.Year, dt.Month)) + days;

                    result.Add(new DateTime(dt.Year, dt.Month, monthDay));
                }
            }
            else if (options.Period == AccrualPeriod.Year)
            {
                var startDate = dateRange.StartDate.Year;
                var endDate = dateRange.FinishDate.Year + 1;

                for (var year = startDate; year <= endDate; year++)
                {
                    var date = options.Reference == AccrualReference.Start
                        ? new DateTime(year, 1, 1)
                        : new DateTime(year, 12, 31);

                    // Adding the offset to 1 January or 31 December can move the date into a
                    // neighbouring year, and the loop also covers the year after FinishDate.
                    result.Add(date.AddDays(days));
                }
            }

            return result;
        }
    }
}
