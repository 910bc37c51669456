namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Strategies.CostElementProcessor
{
    /// <summary>
    /// Allocates the cost of a base resource to codes.
    /// </summary>
    public interface IBaseResourceCostElementProcessor : IResourceCostElementProcessorBase
    {
    }
}
