namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for code calculations regarding MatrixItems.
    /// </summary>
    public interface IMatrixItemCodeAllocationValueParent : ICodeAllocationValueAccumulator
    {
        /// <summary>
        /// Attaches the matrix item accumulator below this parent.
        /// </summary>
        void SetUsage(IMatrixItemCodeAllocationValue matrixItemUsage);

        IMatrixItemCodeAllocationValue MatrixItemCostEstimateUsage { get; }
    }
}
