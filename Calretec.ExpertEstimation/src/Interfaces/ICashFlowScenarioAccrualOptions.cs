/*
 * Accrual settings for a cash flow scenario: type, day count, reference, period and an optional
 * start date.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICashFlowScenarioAccrualOptions : IGetPersisted
    {
        AccrualType AccrualType { get; }
        int Days { get; }
        AccrualReference Reference { get; }
        AccrualPeriod Period { get; }
        DateTime? StartDate { get; }
    }
}
