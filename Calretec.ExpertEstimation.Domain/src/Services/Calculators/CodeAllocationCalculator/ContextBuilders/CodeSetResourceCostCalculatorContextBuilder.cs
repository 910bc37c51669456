/*
 * Picks a schedule item's cost allocations and totals their percentages. The chosen set is the
 * first entry in the item's allocation stack that holds at least one cost allocation.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetResourceCostCalculatorContextBuilder : ICodeSetResourceCostCalculatorContextBuilder
    {
        public ICodeSetResourceCostCalculatorContext Build(ICodeSetScheduleItemCalculatorContext itemContext)
        {
            return new CodeSetResourceCostCalculatorContext(itemContext);
        }

        private class CodeSetResourceCostCalculatorContext : ICodeSetResourceCostCalculatorContext
        {
            public CodeSetResourceCostCalculatorContext(ICodeSetScheduleItemCalculatorContext itemContext)
            {
                // Earlier stack entries take priority. If no entry has a cost allocation, an empty
                // array is used, so TotalAllocation comes out as 0 instead of failing on null.
                CostAllocations = itemContext.AllocationStack.FirstOrDefault(alloc => alloc.Any(a => a.IsCost)) ?? new Models.Allocation.ICodeAllocation[0];
                // Only cost entries are summed, because the chosen set can also hold other
                // allocations. For example, percents of 60 and 40 for cost and 100 for income give
                // 100.
                TotalAllocation = CostAllocations.Where(a => a.IsCost).Sum(a => a.Percent);
            }

            public Models.Allocation.ICodeAllocation[] CostAllocations { get; }
            public decimal TotalAllocation { get; }
        }
    }
}
