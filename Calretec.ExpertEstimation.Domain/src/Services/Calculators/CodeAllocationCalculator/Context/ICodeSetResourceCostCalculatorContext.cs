/*
 * Exposes the cost-side code allocations of a resource together with a TotalAllocation figure.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using Models.Allocation;

    public interface ICodeSetResourceCostCalculatorContext
    {
        ICodeAllocation[] CostAllocations { get; }
        decimal TotalAllocation { get; }
    }
}
