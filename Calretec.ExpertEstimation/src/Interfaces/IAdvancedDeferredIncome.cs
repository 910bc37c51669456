/*
 * A dated income entry with a Guid, plus a calculation method, a percentage of contract value and
 * a cumulative value, all amounts nullable.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IAdvancedDeferredIncome : IGetPersisted
    {
        DateTime Date { get; }
        string Description { get; }
        Guid Id { get; }
        decimal? Value { get; }
        AdvancedDeferredIncomeCalculationMethodEnum CalculationMethod { get; }
        decimal? PercentageOfContractValue { get; }
        decimal? CumulativeValue { get; }
    }
}
