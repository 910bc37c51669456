/*
 * Indexes a code set's allocations once, so lookups go by key instead of scanning every code. The
 * constructor walks the codes and spreads each code's allocation data into six dictionaries.
 * Direct and overhead schedule items are keyed by item id. Direct and overhead estimate lines are
 * keyed by item id, then line id. Group-resource estimate lines are keyed by group name, then line
 * id, and resources by name. The public lookup methods read these maps and return an empty array,
 * not null, when a key is absent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    public class CodeAllocations
    {
        public CodeAllocations(ICodeSet codeSet)
        {
            DirectCostScheduleItemAllocations = new Dictionary<Guid, Collection<DirectCostScheduleItemAllocation>>();
            // Nested maps: the outer key is the schedule item id and the inner key is the estimate
            // line id. The inner dictionary holds one allocation per item and line pair.
            DirectCostEstimateLineAllocations = new Dictionary<Guid, Dictionary<Guid, DirectCostEstimateLineAllocation>>();
            OverheadCostScheduleItemAllocations = new Dictionary<Guid, Collection<OverheadCostScheduleItemAllocation>>();
            OverheadCostEstimateLineAllocations = new Dictionary<Guid, Dictionary<Guid, OverheadCostEstimateLineAllocation>>();
            // String keys here and in ResourceAllocations use the default case-sensitive comparer,
            // so names must match exactly.
            GroupResourceCostEstimateLineAllocations = new Dictionary<string, Dictionary<Guid, GroupResourceCostEstimateLineAllocation>>();
            ResourceAllocations = new Dictionary<string, ResourceCodeAllocation>();

            // Codes are handled in codeSet.Items order. Each helper writes only to its own
            // dictionary, so one pass over the set fills all six.
            foreach (var code in codeSet.Items)
            {
                GetResourceAllocations(code);
                GetGroupResourceCostEstimateLineAllocations(code);
                GetDirectCostScheduleItemAllocations(code);
                GetDirectCostEstimateLineAllocations(code);
                GetOverheadCostScheduleItemAllocations(code);
                GetOverheadCostEstimateLineAllocations(code);
            }
        }

        public Dictionary<Guid, Collection<DirectCostScheduleItemAllocation>> DirectCostScheduleItemAllocations { get; set; }
        public Dictionary<Guid, Dictionary<Guid, DirectCostEstimateLineAllocation>> DirectCostEstimateLineAllocations { get; set; }

        public Dictionary<Guid, Collection<OverheadCostScheduleItemAllocation>> OverheadCostScheduleItemAllocations { get; set; }
        public Dictionary<Guid, Dictionary<Guid, OverheadCostEstimateLineAllocation>> OverheadCostEstimateLineAllocations { get; set; }

        public Dictionary<string, Dictionary<Guid, GroupResourceCostEstimateLineAllocation>> GroupResourceCostEstimateLineAllocations { get; set; }
        public Dictionary<string, ResourceCodeAllocation> ResourceAllocations { get; set; }

        /// <summary>
        /// Reads the direct map when costScheduleType is DirectCostSchedule and the overhead map
        /// for any other value. For example, if codes A and B each allocate 50 percent to item X in
        /// the direct schedule, the result has two entries in the order the codes were added. An
        /// unknown id gives an empty array.
        /// </summary>
        public CodeAllocation[] GetCostScheduleItemAllocations(Guid costScheduleItemId, CostScheduleType costScheduleType)
        {
            var allocations = new List<CodeAllocation>();

            if (costScheduleType == CostScheduleType.DirectCostSchedule)
            {
                if (DirectCostScheduleItemAllocations.ContainsKey(costScheduleItemId))
                {
                    var directAllocation = DirectCostScheduleItemAllocations[costScheduleItemId];
                    allocations.AddRange(directAllocation);
                }
            }
            else
            {
                if (OverheadCostScheduleItemAllocations.ContainsKey(costScheduleItemId))
                {
                    var overheadAllocation = OverheadCostScheduleItemAllocations[costScheduleItemId];
                    allocations.AddRange(overheadAllocation);
                }
            }

            return allocations.ToArray();
        }

        /// <summary>
        /// Both the schedule item and the estimate line must be present, or the result is empty. A
        /// hit gives a single-element array, because each item and line pair stores only one
        /// allocation.
        /// </summary>
        public CodeAllocation[] GetCostScheduleCostEstimateLineAllocations(Guid costScheduleItemId, Guid costEstimateLineId, CostScheduleType costScheduleType)
        {
            if (costScheduleType == CostScheduleType.DirectCostSchedule)
            {
                if (DirectCostEstimateLineAllocations.ContainsKey(costScheduleItemId))
                {
                    var directScheduleAllocations = DirectCostEstimateLineAllocations[costScheduleItemId];

                    if (directScheduleAllocations.ContainsKey(costEstimateLineId))
                    {
                        var directScheduleAllocation = directScheduleAllocations[costEstimateLineId];
                        return new CodeAllocation[] { directScheduleAllocation };
                    }
                }
            }
            else
            {
                if (OverheadCostEstimateLineAllocations.ContainsKey(costScheduleItemId))
                {
                    var overheadScheduleAllocations = OverheadCostEstimateLineAllocations[costScheduleItemId];

                    if (overheadScheduleAllocations.ContainsKey(costEstimateLineId))
                    {
                        var overheadScheduleAllocation = overheadScheduleAllocations[costEstimateLineId];
                        return new CodeAllocation[] { overheadScheduleAllocation };
                    }
                }
            }

            return new CodeAllocation[] { };
        }

        /// <summary>
        /// Has the same one-or-none result as the estimate line lookup, but the outer key is the
        /// group resource name instead of a schedule item.
        /// </summary>
        public CodeAllocation[] GetGroupResourceCostEstimateLineAllocations(string groupResourceName, Guid costEstimateLineId)
        {
            if (GroupResourceCostEstimateLineAllocations.ContainsKey(groupResourceName))
            {
                var groupResourceAllocations = GroupResourceCostEstimateLineAllocations[groupResourceName];

                if (groupResourceAllocations.ContainsKey(costEstimateLineId))
                {
                    var groupResourceAllocation = groupResourceAllocations[costEstimateLineId];
                    return new CodeAllocation[] { groupResourceAllocation };
                }
            }

            return new CodeAllocation[] { };
        }

        /// <summary>
        /// Returns at most one allocation, because the constructor maps each resource name to a
        /// single code.
        /// </summary>
        public CodeAllocation[] GetResourceAllocations(string resourceName)
        {
            if (ResourceAllocations.ContainsKey(resourceName))
            {
                var resourceCodeAllocation = ResourceAllocations[resourceName];
                return new CodeAllocation[] { resourceCodeAllocation };
            }

            return new CodeAllocation[] { };
        }

        private void GetDirectCostScheduleItemAllocations(ICode code)
        {
            foreach (var allocation in code.DirectScheduleItemAllocations)
            {
                // GetOrAdd groups the entries by schedule item id, and every direct entry adds its
                // own allocation with its type and percentage. A code that lists the same item
                // twice therefore contributes twice.
                var allocations = DirectCostScheduleItemAllocations.GetOrAdd(allocation.ScheduleItemId);
                allocations.Add(new DirectCostScheduleItemAllocation(code, allocation.AllocationType, allocation.AllocatedPercentage));
            }
        }

        private void GetOverheadCostScheduleItemAllocations(ICode code)
        {
            foreach (var allocation in code.OverheadCostScheduleItems)
            {
                var allocations = OverheadCostScheduleItemAllocations.GetOrAdd(allocation.Key);
                // The dictionary value goes to the allocation unchanged, the same value
                // CodeSetExtensions uses as the percentage. No allocation type is carried, unlike
                // in the direct case.
                allocations.Add(new OverheadCostScheduleItemAllocation(code, allocation.Value));
            }
        }

        private void GetDirectCostEstimateLineAllocations(ICode code)
        {
            foreach (var allocation in code.DirectCostScheduleCostEstimateLines)
            {
                var estimateLineAllocations = DirectCostEstimateLineAllocations.GetOrAdd(allocation.ScheduleItemId);
                // The inner map is a dictionary keyed by estimate line id, so it holds at most one
                // code per item and line. Only the allocation type is stored, with no percentage.
                estimateLineAllocations.GetOrAdd(allocation.EstimateLineId, k => new DirectCostEstimateLineAllocation(code, allocation.AllocationType));
            }
        }

        private void GetOverheadCostEstimateLineAllocations(ICode code)
        {
            foreach (var allocation in code.OverheadCostScheduleCostEstimateLines)
            {
                var estimateLineAllocations = OverheadCostEstimateLineAllocations.GetOrAdd(allocation.Key);

                // Each overhead schedule item maps to a list of estimate line ids, and every line
                // in that list gets an allocation for this same code.
                foreach (var estimateLine in allocation.Value)
                {
                    estimateLineAllocations.GetOrAdd(estimateLine, k => new OverheadCostEstimateLineAllocation(code));
                }
            }
        }

        private void GetGroupResourceCostEstimateLineAllocations(ICode code)
        {
            foreach (var estimateLineAllocation in code.GroupResourceCostEstimateLines)
            {
                var estimateLineAllocations = GroupResourceCostEstimateLineAllocations.GetOrAdd(estimateLineAllocation.Key);

                foreach (var estimateLine in estimateLineAllocation.Value)
                {
                    // Same as the overhead case, except the outer key is the group resource name
                    // rather than a schedule item id.
                    estimateLineAllocations.GetOrAdd(estimateLine, k => new GroupResourceCostEstimateLineAllocation(code));
                }
            }
        }

        private void GetResourceAllocations(ICode code)
        {
            foreach (var resourceName in code.ResourceNames)
            {
                // Dictionary.Add throws ArgumentException when two codes, or one code twice, name
                // the same resource, and this aborts the whole constructor.
                ResourceAllocations.Add(resourceName, new ResourceCodeAllocation(code));
            }
        }
    }
}
