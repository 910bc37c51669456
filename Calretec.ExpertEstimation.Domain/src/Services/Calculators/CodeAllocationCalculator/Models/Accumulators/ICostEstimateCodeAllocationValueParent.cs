namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for code calculations regarding CostEstimates.
    /// </summary>
    public interface ICostEstimateCodeAllocationValueParent: ICodeAllocationValueAccumulator
    {
        /// <summary>
        /// Attaches the cost estimate accumulator below this parent.
        /// </summary>
        void SetUsage(ICostEstimateCodeAllocationValue costEstimateUsage);

        /// <summary>
        /// Null when the parent has no quantity.
        /// </summary>
        decimal? ParentQuantity { get; }

        ICostEstimateCodeAllocationValue CostEstimateUsage { get; }
    }
}
