/*
 * Extension methods that find, across every code in a code set, which codes are allocated to a
 * given cost schedule item, estimate line, resource, group resource or matrix template. Each match
 * comes back as a CodeAllocation that pairs the code with an allocation type and a percentage. The
 * public cost and income methods share private helpers that take the allocation type to leave out.
 * Direct and overhead schedules are read from different collections on each code. Every method
 * builds a new array, which is empty when nothing matches.
 */
namespace Calretec.ExpertEstimation.Domain.Services.JobpacExport
{
    using Calretec.ExpertEstimation.Enums;
    using Services.Calculators.CodeAllocationCalculator.Models.Allocation;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class Extensions
    {
        /// <summary>
        /// Passes Income as the type to exclude, so direct allocations of any other type are kept.
        /// </summary>
        public static ICodeAllocation[] GetCostScheduleItemCostAllocations(this ICodeSet codeSet, Guid costScheduleItemId, bool isDirectCostSchedule)
        {
            return codeSet.GetCostScheduleItemAllocations(costScheduleItemId, isDirectCostSchedule, CodeAllocationType.Income);
        }

        /// <summary>
        /// Passes Cost as the type to exclude, which leaves Income and any other direct allocation
        /// types.
        /// </summary>
        public static ICodeAllocation[] GetCostScheduleItemIncomeAllocations(this ICodeSet codeSet, Guid costScheduleItemId, bool isDirectCostSchedule)
        {
            return codeSet.GetCostScheduleItemAllocations(costScheduleItemId, isDirectCostSchedule, CodeAllocationType.Cost);
        }

        /// <summary>
        /// For a direct schedule, each code's DirectScheduleItemAllocations are filtered by item id
        /// and type, and their type and percentage are copied into the result. For an overhead
        /// schedule, the codes matched are those whose OverheadCostScheduleItems holds the item id,
        /// and the stored value becomes the percentage.
        /// </summary>
        private static ICodeAllocation[] GetCostScheduleItemAllocations(this ICodeSet codeSet, Guid costScheduleItemId, bool isDirectCostSchedule, CodeAllocationType allocationTypeToExclude)
        {
            List<ICodeAllocation> result = new List<ICodeAllocation>();

            if (isDirectCostSchedule)
            {
                foreach (var code in codeSet.Items)
                {
                    // A code can add several entries here, one for each matching allocation, so
                    // the result is not one entry per code.
                    var codeAllocations = code.DirectScheduleItemAllocations.Where(a => a.ScheduleItemId == costScheduleItemId && a.AllocationType != allocationTypeToExclude);
                                       
                    result.AddRange(codeAllocations.Select(a => new CodeAllocation(code, a.AllocationType, a.AllocatedPercentage)));
                }
            }
            else
            {
                var overHeadCodeAllocations = codeSet.Items.Where(c => c.OverheadCostScheduleItems.ContainsKey(costScheduleItemId));
                // The key check in the filter above makes sure this indexer lookup finds the item.
                // For example, a code whose map holds the item with 0.25 yields one Cost
                // allocation at 0.25.
                result.AddRange(overHeadCodeAllocations.Select(c => new CodeAllocation(c, CodeAllocationType.Cost, c.OverheadCostScheduleItems[costScheduleItemId])));
            }
            return result.ToArray();
        }

        public static ICodeAllocation[] GetCostScheduleCostEstimateLineCostAllocations(this ICodeSet codeSet, Guid costScheduleItemId, Guid costEstimateLineId, bool isDirectCostSchedule)
        {
            return codeSet.GetCostScheduleCostEstimateLineAllocations(costScheduleItemId, costEstimateLineId, isDirectCostSchedule, CodeAllocationType.Income);
        }

        public static ICodeAllocation[] GetCostScheduleCostEstimateLineIncomeAllocations(this ICodeSet codeSet, Guid costScheduleItemId, Guid costEstimateLineId, bool isDirectCostSchedule)
        {
            return codeSet.GetCostScheduleCostEstimateLineAllocations(costScheduleItemId, costEstimateLineId, isDirectCostSchedule, CodeAllocationType.Cost);
        }

        /// <summary>
        /// An overhead schedule goes straight to the overhead lookup. A direct schedule is filtered
        /// by both the schedule item id and the estimate line id.
        /// </summary>
        private static ICodeAllocation[] GetCostScheduleCostEstimateLineAllocations(this ICodeSet codeSet, Guid costScheduleItemId, Guid costEstimateLineId, bool isDirectCostSchedule, CodeAllocationType allocationTypeToExclude)
        {
            if (!isDirectCostSchedule)
            {
                return codeSet.GetOverheadCostScheduleCostEstimateLineAllocations(costScheduleItemId, costEstimateLineId);
            }

            var result = new List<ICodeAllocation>();
            foreach (var code in codeSet.Items)
            {
                var codeAllocations = code.DirectCostScheduleCostEstimateLines.Where(a => a.ScheduleItemId == costScheduleItemId && a.EstimateLineId == costEstimateLineId && a.AllocationType != allocationTypeToExclude);
                // Line allocations carry no percentage, so each match is given a fixed value of 1.
                result.AddRange(codeAllocations.Select(a => new CodeAllocation(code, a.AllocationType, 1)));
            }

            return result.ToArray();
        }

        /// <summary>
        /// No allocation type is filtered out here, so both cost and income line allocations for
        /// the item and line are returned.
        /// </summary>
        public static ICodeAllocation[] GetDirectCostScheduleCostEstimateLineAllocations(this ICodeSet codeSet, Guid costScheduleItemId, Guid costEstimateLineId)
        {
            List<ICodeAllocation> result = new List<ICodeAllocation>();
            foreach (var code in codeSet.Items)
            {
                var codeAllocations = code.DirectCostScheduleCostEstimateLines.Where(lineAllocation => lineAllocation.ScheduleItemId == costScheduleItemId && lineAllocation.EstimateLineId == costEstimateLineId);
                result.AddRange(codeAllocations.Select(a => new CodeAllocation(code, a.AllocationType, 1)));
            }

            return result.ToArray();
        }

        public static ICodeAllocation[] GetOverheadCostScheduleCostEstimateLineAllocations(this ICodeSet codeSet, Guid costScheduleItemId, Guid costEstimateLineId)
        {
            // OverheadCostScheduleCostEstimateLines maps a schedule item id to its estimate line
            // ids. TryGetValue skips codes that lack the item. A code matches at most once and
            // gives one Cost allocation at 1.
            var overheadCodeAllocations = codeSet.Items.Where(c => c.OverheadCostScheduleCostEstimateLines.TryGetValue(costScheduleItemId,out var estimateLines) && estimateLines.Contains(costEstimateLineId));

            return overheadCodeAllocations.Select<ICode, ICodeAllocation>(c => new CodeAllocation(c, CodeAllocationType.Cost, 1)).ToArray();
        }

        public static ICodeAllocation[] GetGroupResourceCostEstimateLineAllocations(this ICodeSet codeSet, Guid groupResourceId, Guid costEstimateLineId)
        {
            // A code matches when its GroupResourceCostEstimateLines holds the group resource and
            // that entry lists the estimate line. The ContainsKey test keeps the indexer from
            // throwing.
            return codeSet.Items.Where(c => 
                c.GroupResourceCostEstimateLines.ContainsKey(groupResourceId) && c.GroupResourceCostEstimateLines[groupResourceId].Contains(costEstimateLineId))
                .Select(c => new CodeAllocation(c, CodeAllocationType.Cost, 1)).Cast<ICodeAllocation>().ToArray();
        }

        public static ICodeAllocation[] GetResourceAllocations(this ICodeSet codeSet, Guid resourceId)
        {
            // Each code whose ResourceIds contains the resource yields exactly one Cost allocation
            // at 1.
            return codeSet.Items.Where(c => c.ResourceIds.Contains(resourceId))
                .Select(c => new CodeAllocation(c, CodeAllocationType.Cost, 1)).Cast<ICodeAllocation>().ToArray();
        }

        public static ICodeAllocation[] GetMatrixTemplateAllocations(this ICodeSet codeSet, Guid matrixId, Guid matrixTemplateId)
        {
            // A code matches if any of its matrix template allocations names the matrix and
            // includes the template id. Even when several entries match, a code yields only one
            // allocation.
            return codeSet.Items.Where(c =>
                c.MatrixTemplateAllocations.Any(mta => mta.MatrixId == matrixId && mta.MatrixTemplateIds.Contains(matrixTemplateId)))
                .Select(c => new CodeAllocation(c, CodeAllocationType.Cost, 1)).Cast<ICodeAllocation>().ToArray();
        }

        public static ICodeAllocation[] GetMatrixTemplateCostScheduleCostEstimateLineAllocations(this ICodeSet codeSet, Guid matrixId, Guid matrixTemplateId, Guid costEstimateLineId)
        {
            var result = new List<ICodeAllocation>();
            foreach (var code in codeSet.Items)
            {
                var codeAllocations = code.MatrixTemplateCostEstimateLines.Where(lineAllocation => lineAllocation.MatrixId == matrixId && lineAllocation.MatrixTemplateId == matrixTemplateId && lineAllocation.EstimateLineId == costEstimateLineId);
                // Unlike the matrix template lookup above, this yields one allocation for each
                // matching line entry, so duplicate entries on a code repeat that code.
                result.AddRange(codeAllocations.Select(_ => new CodeAllocation(code, CodeAllocationType.Cost, 1)));
            }

            return result.ToArray();
        }
    }
}
