/*
 * Declares a generator that takes a DateRangeModel and accrual options and returns a set of
 * DateTime values, so a date can appear at most once.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.AccrualPaymentDateGenerators
{
    public interface IAccrualPaymentDateGenerator
    {
        ISet<DateTime> GenerateDates(DateRangeModel dateRange, ICashFlowScenarioAccrualOptions options);
    }
}
