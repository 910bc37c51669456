namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// Provides a central interface for combining all the values needed for code calculations regarding GroupResources.
    /// </summary>
    public interface IGroupResourceCodeAllocationValueParent : ICodeAllocationValueAccumulator
    {
        /// <summary>
        /// Attaches the group resource accumulator below this parent.
        /// </summary>
        void SetUsage(IGroupResourceCodeAllocationValue groupResourceUsage);

        IGroupResourceCodeAllocationValue GroupResourceUsage { get; }
    }
}
