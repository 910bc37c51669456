/*
 * Gathers a resource's income-allocation inputs for a schedule item. The income allocations are
 * the first set in the item's allocation stack that holds any income allocation. The resource's
 * sell rate is looked up by resource id in the item's sell-rate map. TotalAllocation is the sum of
 * the income percentages in the chosen set.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeSetResourceIncomeCalculatorContextBuilder : ICodeSetResourceIncomeCalculatorContextBuilder
    {
        public ICodeSetResourceIncomeCalculatorContext Build(ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext)
        {
            return new CodeSetResourceIncomeCalculatorContext(itemContext, resourceContext);
        }

        private class CodeSetResourceIncomeCalculatorContext : ICodeSetResourceIncomeCalculatorContext
        {
            public CodeSetResourceIncomeCalculatorContext(ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceCalculatorContext resourceContext)
            {
                // The first matching stack entry wins. When no entry has an income allocation, an
                // empty array gives a total of 0.
                IncomeAllocations = itemContext.AllocationStack.FirstOrDefault(alloc => alloc.Any(a => a.IsIncome)) ?? new Models.Allocation.ICodeAllocation[0];
                // If ResourceSellRatesById is null, the null-conditional short-circuits and the
                // rate becomes zero. Any missing lookup result also falls back to zero through the
                // null coalescing.
                ResourceRate = itemContext.ResourceSellRatesById?.GetValueOrDefault(resourceContext.Resource.Id) ?? decimal.Zero;
                // Non-income entries in the chosen set are skipped. For example, income percents
                // of 30 and 70 alongside a cost entry give 100.
                TotalAllocation = IncomeAllocations.Where(a => a.IsIncome).Sum(a => a.Percent);
            }

            public Models.Allocation.ICodeAllocation[] IncomeAllocations { get; }
            public decimal ResourceRate { get; }
            public decimal TotalAllocation { get; }
        }
    }
}
