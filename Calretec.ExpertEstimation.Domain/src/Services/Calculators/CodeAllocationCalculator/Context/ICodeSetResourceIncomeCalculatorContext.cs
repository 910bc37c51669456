/*
 * Income-side counterpart of the cost allocation context, which adds a ResourceRate to the
 * allocations and their TotalAllocation figure.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using Models.Allocation;

    public interface ICodeSetResourceIncomeCalculatorContext
    {
        ICodeAllocation[] IncomeAllocations { get; }
        decimal ResourceRate { get; }
        decimal TotalAllocation { get; }
    }
}
