using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Exposes the matrix item counts gathered during calculation.
    /// </summary>
    public interface IAccumulateMatrixItemUsage
    {
        /// <summary>
        /// The Matrix Item Left Hand Side counts that occurred during a calculation of the default scenario
        /// </summary>
        MatrixItemUsage MatrixItemUsage { get; }
    }
}
