/*
 * Returns payment dates spaced options.Days apart, anchored on options.StartDate rather than on
 * the range's own start.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.AccrualPaymentDateGenerators
{
    [AccrualPaymentDateGenerator(AccrualType.Regular)]
    public class RegularAccrualPaymentDateGenerator : IAccrualPaymentDateGenerator
    {
        public ISet<DateTime> GenerateDates(DateRangeModel dateRange, ICashFlowScenarioAccrualOptions options)
        {
            var result = new HashSet<DateTime>();

            var days = options.Days;
            // A zero or negative interval becomes one day, which keeps the loop below moving
            // forward.
            if (days <= 0)
            {
                days = 1;
            }

            var date = options.StartDate.Value;
            result.Add(date);

            // Each pass steps before it adds, so the final date lies beyond FinishDate. For
            // example, starting at day 0 with 10-day steps and a finish at day 25 gives days 0,
            // 10, 20 and 30.
            while (date <= dateRange.FinishDate)
            {
                date = date.AddDays(days);
                result.Add(date);
            }

            return result;
        }
    }
}
