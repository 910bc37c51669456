/*
 * Groups the overhead cost schedule item entries of all codes by item id, so each cost schedule
 * item maps to a list of allocations, one from every code that references it, and stores the
 * result in the builder context.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders.CodeAllocationContextStrategies
{
    public class OverheadCostScheduleItemAllocationsStrategy : ICodeAllocationsBuilderStrategy
    {
        public void ConstructAllocations(ICodeSet codeSet, ICodeAllocationsContextForBuilder context)
        {
            // The codes that share an item are all kept, in codeSet.Items order. Each entry's
            // value goes into its allocation, and the type is Spread or Estimated from the set's
            // flag. Codes with no items add nothing.
            var overheadCostScheduleItemAllocations = codeSet.Items
                .SelectMany(code => code.OverheadCostScheduleItems, (code, allocation) => new { code, allocation })
                .GroupBy(a => a.allocation.Key)
                .Select(grouped => new
                {
                    CostScheduleItemId = grouped.Key,
                    Allocations = grouped.Select(i => new OverheadCostScheduleItemAllocation(i.code, codeSet.ValuesCalculatedBasedOnSpreadResults ? CodeAllocationType.Spread : CodeAllocationType.Estimated, i.allocation.Value)).ToList<ICodeAllocation>()
                })
                .ToDictionaryWithCapacity(i => i.CostScheduleItemId, i => i.Allocations);
            context.SetOverheadCostScheduleItemAllocations(overheadCostScheduleItemAllocations);
        }
    }
}
