namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators
{
    /// <summary>
    /// The parent of the cost schedule (direct or overhead) accumulators of a code; they roll their values up into it.
    /// </summary>
    public interface ICostScheduleCodeAllocationValueParent : ICodeAllocationValueAccumulator
    {
    }
}
