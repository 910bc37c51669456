/*
 * Holds the state for allocating one group resource. It contains the resource and its result, a
 * quantity, the current group accumulation level, per-code accumulators, markups and cost estimate
 * allocation values.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using Models.Accumulators;
    using Calretec.ExpertEstimation.Interfaces;

    public interface ICodeSetGroupResourceCalculatorContext
    {
        IGroupResource Resource { get; }
        IGroupResourceCalculationResult ResourceResult { get; }

        /// <summary>
        /// ResourceQuantity is the only settable member, so the quantity is the one value callers
        /// can change on this context.
        /// </summary>
        decimal ResourceQuantity { get; set; }

        int CurrentGroupResourceAccumulationLevel { get; }

        Dictionary<Guid, ICodeAllocationValueAccumulator> CodeAllocationValuesByCodeId { get; }
        IDictionary<Guid, decimal> Markups { get; }
        IDictionary<Guid, ICostEstimateCodeAllocationValue> CostEstimateCodeAllocationValues { get; }
    }
}
