/*
 * Returns a payment date for each calendar day of the range, start and finish included, without
 * consulting the accrual options.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.AccrualPaymentDateGenerators
{
    [AccrualPaymentDateGenerator(AccrualType.Immediate)]
    public class ImmediateAccrualPaymentDateGenerator : IAccrualPaymentDateGenerator
    {
        public ISet<DateTime> GenerateDates(DateRangeModel dateRange, ICashFlowScenarioAccrualOptions options)
        {
            var result = new HashSet<DateTime>();

            // A finish two days after the start gives three dates, a finish before the start gives
            // an empty set, and the start's time of day carries into every date.
            for (var date = dateRange.StartDate; date <= dateRange.FinishDate; date = date.AddDays(1))
            {
                result.Add(date);
            }

            return result;
        }
    }
}
