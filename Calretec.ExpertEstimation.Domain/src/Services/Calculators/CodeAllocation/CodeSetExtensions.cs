/*
 * Answers the same allocation queries as the indexed CodeAllocations maps, but scans every code in
 * the set on each call. It also provides a stack helper and a leaf test. Direct schedule queries
 * filter by allocation type, while overhead, group-resource and resource queries produce only Cost
 * allocations. Estimate line, group-resource and resource results use a fixed share of 1M. Unlike
 * the indexed lookups, they return every matching code rather than at most one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    internal static class CodeSetExtensions
    {
        /// <summary>
        /// Pushes only non-empty arrays and reports whether it did, so a caller can pop exactly
        /// when this returned true. Null and empty arrays leave the stack unchanged.
        /// </summary>
        public static bool PushAllocations(this Stack<CodeAllocation[]> stack, CodeAllocation[] allocs)
        {
            if (allocs != null && allocs.Length > 0)
            {
                stack.Push(allocs);
                return true;
            }

            return false;
        }

        public static bool IsLeafCode(this ICodeSet codeSet, ICode code)
        {
            // A code is a leaf when no item in the set names it as parent. Each call scans the
            // whole set.
            return codeSet.Items.None(c => c.ParentId == code.Id);
        }

        /// <summary>
        /// Excludes Income, so the result keeps Cost and any other allocation type. The income
        /// variant below excludes Cost instead.
        /// </summary>
        public static CodeAllocation[] GetCostScheduleItemCostAllocations(this ICodeSet codeSet, Guid costScheduleItemId, bool isDirectCostSchedule)
        {
            return GetCostScheduleItemAllocations(codeSet, costScheduleItemId, isDirectCostSchedule, CodeAllocationType.Income);
        }

        public static CodeAllocation[] GetCostScheduleItemIncomeAllocations(this ICodeSet codeSet, Guid costScheduleItemId, bool isDirectCostSchedule)
        {
            return GetCostScheduleItemAllocations(codeSet, costScheduleItemId, isDirectCostSchedule, CodeAllocationType.Cost);
        }

        /// <summary>
        /// The exclusion is applied only in the direct branch. An overhead query returns the same
        /// Cost allocations from both the cost wrapper and the income wrapper.
        /// </summary>
        private static CodeAllocation[] GetCostScheduleItemAllocations(this ICodeSet codeSet, Guid costScheduleItemId, bool isDirectCostSchedule, CodeAllocationType allocationTypeToExclude)
        {
            var allocations = new List<CodeAllocation>();

            if (isDirectCostSchedule)
            {
                foreach (var code in codeSet.Items)
                {
                    // For example, a code with a Cost entry of 60 and an Income entry of 40 for
                    // item X gives the 60 entry to the cost query and the 40 entry to the income
                    // query.
                    var codeAllocations = code.DirectScheduleItemAllocations
                                              .Where(a => a.ScheduleItemId == costScheduleItemId &&
                                                          a.AllocationType != allocationTypeToExclude);

                    allocations.AddRange(codeAllocations.Select(a => new CodeAllocation(code, a.AllocationType, a.AllocatedPercentage)));
                }
            }
            else
            {
                var codeAllocations = codeSet.Items.Where(c => c.OverheadCostScheduleItems.ContainsKey(costScheduleItemId));
                // The indexer cannot miss, because the Where above kept only codes whose overhead
                // map contains the item id.
                allocations.AddRange(codeAllocations.Select(c => new CodeAllocation(c, CodeAllocationType.Cost, c.OverheadCostScheduleItems[costScheduleItemId])));
            }
            var codeAllocs = allocations.ToArray();
            return codeAllocs;
        }

        public static CodeAllocation[] GetCostScheduleCostEstimateLineCostAllocations(this ICodeSet codeSet, Guid costScheduleItemId, Guid costEstimateLineId, bool isDirectCostSchedule)
        {
            return GetCostScheduleCostEstimateLineAllocations(codeSet, costScheduleItemId, costEstimateLineId, isDirectCostSchedule, CodeAllocationType.Income);
        }

        public static CodeAllocation[] GetCostScheduleCostEstimateLineIncomeAllocations(this ICodeSet codeSet, Guid costScheduleItemId, Guid costEstimateLineId, bool isDirectCostSchedule)
        {
            return GetCostScheduleCostEstimateLineAllocations(codeSet, costScheduleItemId, costEstimateLineId, isDirectCostSchedule, CodeAllocationType.Cost);
        }

        /// <summary>
        /// Applies the same type filter as the schedule item query, but to entries that match both
        /// the item and the estimate line.
        /// </summary>
        private static CodeAllocation[] GetCostScheduleCostEstimateLineAllocations(this ICodeSet codeSet, Guid costScheduleItemId, Guid costEstimateLineId, bool isDirectCostSchedule, CodeAllocationType allocationTypeToExclude)
        {
            var allocations = new List<CodeAllocation>();

            if (isDirectCostSchedule)
            {
                foreach (var code in codeSet.Items)
                {
                    var codeAllocations = code.DirectCostScheduleCostEstimateLines
                                              .Where(a => a.ScheduleItemId == costScheduleItemId &&
                                                          a.EstimateLineId == costEstimateLineId &&
                                                          a.AllocationType != allocationTypeToExclude);

                    // Estimate line entries carry no percentage, so each match gets a full share
                    // of 1M.
                    allocations.AddRange(codeAllocations.Select(a => new CodeAllocation(code, a.AllocationType, 1M)));
                }
            }
            else
            {
                // A code matches only when its overhead map has the item and that item's line
                // collection contains the line id.
                var codeAllocations = codeSet.Items.Where(c => c.OverheadCostScheduleCostEstimateLines.ContainsKey(costScheduleItemId) && c.OverheadCostScheduleCostEstimateLines[costScheduleItemId].Contains(costEstimateLineId));
                allocations.AddRange(codeAllocations.Select(c => new CodeAllocation(c, CodeAllocationType.Cost, 1M)));
            }
            var codeAllocs = allocations.ToArray();
            return codeAllocs;
        }

        public static CodeAllocation[] GetGroupResourceCostEstimateLineAllocations(this ICodeSet codeSet, string groupResourceName, Guid costEstimateLineId)
        {
            // Every code that lists the line under the group name is returned, so two such codes
            // give two Cost entries.
            return codeSet.Items.Where(c => c.GroupResourceCostEstimateLines.ContainsKey(groupResourceName) && c.GroupResourceCostEstimateLines[groupResourceName].Contains(costEstimateLineId))
                                .Select(c => new CodeAllocation(c, CodeAllocationType.Cost, 1M))
                                .ToArray();
        }

        public static CodeAllocation[] GetResourceAllocations(this ICodeSet codeSet, string resourceName)
        {
            // Every code naming the resource appears in the result. CodeAllocations would instead
            // throw while being built if two codes shared that resource name.
            return codeSet.Items.Where(c => c.ResourceNames.Contains(resourceName))
                                .Select(c => new CodeAllocation(c, CodeAllocationType.Cost, 1M))
                                .ToArray();
        }
    }
}
