/*
 * Gathers the inputs for allocating one matrix item to codes. These are the item, its cost
 * estimate template and calculation result, a quantity, three per-code lookups and markups.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using Models.Accumulators;
    using Calretec.ExpertEstimation.Calculations.Results;
    using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
    using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;

    public interface ICodeSetMatrixItemCalculatorContext
    {
        MatrixItem MatrixItem { get; }
        MatrixCostEstimateTemplate MatrixCostEstimateTemplate { get; }
        IMatrixItemCalculationResult MatrixItemCalculationResult { get; }
        /// <summary>
        /// MatrixItemUsagesByCodeId holds IMatrixItemCodeAllocationValue while
        /// CodeAllocationValuesByCodeId holds ICodeAllocationValueAccumulator. Both are keyed by
        /// Guid, so one code can have an entry in each.
        /// </summary>
        Dictionary<Guid, IMatrixItemCodeAllocationValue> MatrixItemUsagesByCodeId { get; }
        decimal Quantity { get; }
        Dictionary<Guid, ICodeAllocationValueAccumulator> CodeAllocationValuesByCodeId { get; }
        /// <summary>
        /// Markups is a concrete Dictionary here, whereas the group resource and resource contexts
        /// expose it as IDictionary.
        /// </summary>
        Dictionary<Guid, decimal> Markups { get; }
        IDictionary<Guid, ICostEstimateCodeAllocationValue> CostEstimateCodeAllocationValues { get; }
    }
}
