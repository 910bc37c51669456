/*
 * Extends the cost estimate result context with a lookup of cost estimate usage values keyed by
 * code Guid.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using Models.Accumulators;

    public interface ICodeSetCostEstimateCalculatorContext : ICodeSetCostEstimateCalculationResultCalculatorContext
    {
        /// <summary>
        /// This map holds ICostEstimateCodeAllocationValue, whereas the group resource and matrix
        /// template variants hold accumulators.
        /// </summary>
        Dictionary<Guid, ICostEstimateCodeAllocationValue> CostEstimateUsagesByCodeId { get; }
    }
}
