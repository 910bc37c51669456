/*
 * Flattens every code's direct cost estimate line allocations into a two-level lookup, keyed first
 * by schedule item id and then by estimate line id, and hands it to the context. Each entry is a
 * DirectCostEstimateLineAllocation that pairs the owning code with its allocation type.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders.CodeAllocationContextStrategies
{
    /// <inheritdoc />
    public class DirectCostEstimateLineAllocationsStrategy : ICodeAllocationsBuilderStrategy
    {
        /// <inheritdoc />
        public void ConstructAllocations(ICodeSet codeSet, ICodeAllocationsContextForBuilder context)
        {
            // Each allocation is paired with its owning code so that the code is still available
            // after grouping; codes with no estimate lines contribute nothing.
            var allocationsGroupedByScheduleItemId = codeSet.Items.SelectMany(
                    code => code.DirectCostScheduleCostEstimateLines,
                    (code, allocation) => new { code, allocation })
                .GroupBy(a => a.allocation.ScheduleItemId,
                    a => new { Allocation = a.allocation, Code = a.code });

            // Example: code A allocating lines L1 and L2 under item S1, and code B allocating L3
            // under item S2, give {S1: {L1: A, L2: A}, S2: {L3: B}}.
            var dict = allocationsGroupedByScheduleItemId.Select(
                    allocationByScheduleItemId => new
                    {
                        allocationByScheduleItemId.Key,
                        AllocationsByEstimateLineId = allocationByScheduleItemId.ToDictionaryWithCapacity(
                            alloc => alloc.Allocation.EstimateLineId,
                            alloc
                                => (ICodeAllocation)new DirectCostEstimateLineAllocation(alloc.Code,
                                    alloc.Allocation.AllocationType))
                    })
                .ToDictionaryWithCapacity(i => i.Key, i => i.AllocationsByEstimateLineId);

            // The finished dictionary goes to the context, and the strategy itself stores no state
            // between calls.
            context.SetDirectCostEstimateLineAllocations(dict);
        }
    }
}
