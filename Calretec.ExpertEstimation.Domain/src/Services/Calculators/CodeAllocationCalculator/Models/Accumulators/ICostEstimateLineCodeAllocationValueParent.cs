using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for code calculations regarding CostEstimate lines.
    /// </summary>
    public interface ICostEstimateLineCodeAllocationValueParent: ICodeAllocationValueAccumulator
    {
        void Add(ICostEstimateLineCodeAllocationValue child);

        /// <summary>
        /// Tells what the estimate represents, which affects how line values are read.
        /// </summary>
        EstimateRepresents EstimateRepresents { get; }

        /// <summary>
        /// Null when the parent has no quantity.
        /// </summary>
        decimal? ParentQuantity { get; }
    }
}
