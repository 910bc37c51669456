using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Implemented by calculation results that record which resources they consumed.
    /// </summary>
    public interface IAccumulateResourceUsage
    {
        /// <summary>
        /// The resources that were used during the calculation
        /// </summary>
        ResourceUsage ResourceUsage { get; }
    }
}
