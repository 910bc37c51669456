/*
 * Builds a lookup from schedule item id to the direct cost allocations that every code in the set
 * makes against that item, and hands it to the builder context. Code and allocation pairs are
 * flattened, grouped by schedule item and wrapped as DirectCostScheduleItemAllocation objects that
 * carry the code, the allocation type and the percentage.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders.CodeAllocationContextStrategies
{
    public class DirectCostScheduleItemAllocationsStrategy : ICodeAllocationsBuilderStrategy, IAmACodeAllocationCalculatorDependency
    {
        public void ConstructAllocations(ICodeSet codeSet, ICodeAllocationsContextForBuilder context)
        {
            // Because of the casts, every entry must be an ICodeScheduleItemAllocation or the cast
            // throws. If codes A at 40% and B at 60% are both on item X, the result is X → [A 40%,
            // B 60%].
            var directAllocationsByScheduleItemId = codeSet.Items
                .SelectMany(code => code.DirectScheduleItemAllocations, (code, allocation) => new { code, allocation })
                .GroupBy(a => ((ICodeScheduleItemAllocation) a.allocation).ScheduleItemId, a => new { a.code, a.allocation })
                .Select(grouped => new
                {
                    ScheduleItemId = grouped.Key,
                    Allocations = grouped
                        .Select(i => (ICodeAllocation) new DirectCostScheduleItemAllocation(i.code, i.allocation.AllocationType, ((ICodeScheduleItemAllocation) i.allocation).AllocatedPercentage))
                        .ToList()
                })
                .ToDictionaryWithCapacity(i => i.ScheduleItemId, i => i.Allocations);

            context.SetDirectCostScheduleItemAllocations(directAllocationsByScheduleItemId);
        }
    }
}
