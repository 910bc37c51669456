/*
 * Extends the cost estimate result context for a matrix template's cost estimate, adding per-code
 * accumulators keyed by Guid; its shape matches the group resource variant.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using Models.Accumulators;

    public interface ICodeSetMatrixTemplateCostEstimateCalculatorContext : ICodeSetCostEstimateCalculationResultCalculatorContext
    {
        Dictionary<Guid, ICodeAllocationValueAccumulator> CostEstimateUsagesByCodeId { get; }
    }
}
