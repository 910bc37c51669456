/*
 * Extends the cost estimate result context for a cost estimate under a group resource, adding
 * per-code accumulators keyed by Guid.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using Models.Accumulators;

    public interface ICodeSetGroupResourceCostEstimateCalculatorContext : ICodeSetCostEstimateCalculationResultCalculatorContext
    {
        Dictionary<Guid, ICodeAllocationValueAccumulator> CostEstimateUsagesByCodeId { get; }
    }
}
