using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for CodeAllocation Cost Calculator - GroupResource aggregate
    /// </summary>
    public interface IGroupResourceCodeAllocationValue :
        ICostEstimateCodeAllocationValueParent
    {
        Guid Id { get; }
        /// <summary>
        /// The group resource's own quantity, used together with Mode.
        /// </summary>
        decimal BaseQuantity { get; }
        CostEstimateCalculationMode Mode { get; }
    }
}
