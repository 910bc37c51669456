/*
 * Carries the state used while allocating one cost estimate line to codes. It holds the line and
 * its result, the line's code allocations, a resource with its quantity, and markups and an
 * escalation value that can be assigned after the context exists.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using Models.Accumulators;
    using Models.Allocation;
    using Calretec.ExpertEstimation.Interfaces;

    /// <summary>
    /// Derives from IDisposable, so whoever obtains an instance is expected to dispose it.
    /// </summary>
    public interface ICodeSetCostEstimateLineCalculatorContext : IDisposable
    {
        Dictionary<Guid, ICodeAllocationValueAccumulator> CostEstimateLineUsagesByCodeId { get; }
        ICostEstimateLine CostEstimateLine { get; }
        ICostEstimateLineCalculationResult CostEstimateLineCalculationResult { get; }
        bool HasAllocations { get; }
        ICodeAllocation[] CodeAllocations { get; }
        bool HasResource { get; }
        bool HasMatrixItem { get; }
        IUpdatableResource Resource { get; }
        decimal ResourceQuantity { get; }
        Dictionary<Guid, decimal> Markups { get; }
        /// <summary>
        /// Markups and LineEscalationValue are get-only properties paired with setter methods, so
        /// they can change after the context is built.
        /// </summary>
        void SetMarkups(Dictionary<Guid, decimal> markups);
        decimal LineEscalationValue { get; }
        void SetLineEscalationValue(decimal lineEscalationValue);
    }
}
