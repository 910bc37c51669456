/*
 * Builds a nested lookup and stores it in the builder context: each key from the codes' overhead
 * cost schedule cost estimate line entries maps to a dictionary from cost estimate line id to the
 * overhead allocation of the code that lists that line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders.CodeAllocationContextStrategies
{
    public class OverheadCostEstimateLineAllocationsStrategy : ICodeAllocationsBuilderStrategy
    {
        /// <summary>
        /// The allocation type is Spread when the code set's values were calculated from spread
        /// results, and Estimated otherwise, so one type applies to every allocation built here.
        /// </summary>
        public void ConstructAllocations(ICodeSet codeSet, ICodeAllocationsContextForBuilder context)
        {
            // Two flattening steps turn each code's key-to-line-ids entries into one row per line
            // id, and the rows are then grouped by key. For example, code A with K1:[L1,L2] and
            // code B with K1:[L3] give K1 → {L1: A, L2: A, L3: B}.
            var overheadCostEstimateLineAllocations = codeSet.Items
                .SelectMany(code => code.OverheadCostScheduleCostEstimateLines, (code, allocation) => new { code, allocation })
                .SelectMany(a => a.allocation.Value, (a, costEstimateLineId) => new { a, costEstimateLineId })
                .GroupBy(a => a.a.allocation.Key, a => new { Code = a.a.code, Allocation = a.a.allocation, CostEstimateLineId = a.costEstimateLineId })
                .Select(grouped => new
                {
                    ResourceId = grouped.Key,
                    Allocations = grouped.Select(anon => new KeyValuePair<Guid, ICodeAllocation>(anon.CostEstimateLineId, new OverheadCostEstimateLineAllocation(anon.Code, codeSet.ValuesCalculatedBasedOnSpreadResults ? CodeAllocationType.Spread : CodeAllocationType.Estimated)))
                })
                .ToDictionaryWithCapacity(i => i.ResourceId, i => i.Allocations.ToDictionaryWithCapacity(c => c.Key, c => c.Value));
            context.SetOverheadCostEstimateLineAllocations(overheadCostEstimateLineAllocations);
        }
    }
}
