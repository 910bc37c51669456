namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// The parent of the code accumulators of a code set; they roll their values up into it.
    /// </summary>
    public interface ICodeCodeAllocationValueParent : ICodeAllocationValueAccumulator
    {
    }
}
