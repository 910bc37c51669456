/*
 * Builds a two-level lookup of group resource allocations for a code set and stores it on the
 * builder context. Each entry in a code's GroupResourceCostEstimateLines is a key paired with a
 * collection of cost estimate line ids. The code is attached to every id in that collection, filed
 * under the entry's key.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders.CodeAllocationContextStrategies
{
    public class GroupResourceCostEstimateLineAllocationsStrategy : ICodeAllocationsBuilderStrategy, IAmACodeAllocationCalculatorDependency
    {
        public void ConstructAllocations(ICodeSet codeSet, ICodeAllocationsContextForBuilder context)
        {
            var allocationsByCostEstimateLineId = codeSet.Items
                .SelectMany(code => code.GroupResourceCostEstimateLines, (code, allocation) => new { code, allocation })
                .SelectMany(a => a.allocation.Value, (a, costEstimateLineId) => new { efs = a, costEstimateLineId })
                .GroupBy(a => a.efs.allocation.Key, a => new { a.efs.code, a.efs.allocation, CostEstimateLineId = a.costEstimateLineId })
                .Select(grouped => new
                {
                    CostEstimateLineId = grouped.Key,
                    Allocations = grouped
                        .Select(anon => new
                        {
                            anon.CostEstimateLineId,
                            Allocation = (ICodeAllocation) new GroupResourceCostEstimateLineAllocation(anon.code)
                        })
                })
                .ToDictionaryWithCapacity(i => i.CostEstimateLineId,
                    i => i.Allocations.ToDictionaryWithCapacity(c => c.CostEstimateLineId, c => c.Allocation));

            context.SetGroupResourceCostEstimateLineAllocations(allocationsByCostEstimateLineId);
        }
    }
}
