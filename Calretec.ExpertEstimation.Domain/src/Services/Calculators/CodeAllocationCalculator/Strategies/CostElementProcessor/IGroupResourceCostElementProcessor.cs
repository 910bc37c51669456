namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    /// <summary>
    /// Allocates the cost of a group resource to codes.
    /// </summary>
    public interface IGroupResourceCostElementProcessor : IResourceCostElementProcessorBase
    {
    }
}
