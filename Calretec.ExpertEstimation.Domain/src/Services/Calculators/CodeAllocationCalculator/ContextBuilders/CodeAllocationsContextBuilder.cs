/*
 * Builds, for one code set, a lookup of code allocations and then answers queries against it.
 * Build creates an empty context and passes it, typed as the builder-only setter interface, to the
 * injected strategies to fill. It then returns the same object typed as the query interface. The
 * context keeps one GUID-keyed dictionary per kind of owner, and each setter replaces its
 * dictionary whole. Queries return arrays that are empty when nothing matches, and schedule item
 * queries can fall back to an ancestor item's allocations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders.CodeAllocationContextStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.CalculationModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders
{
    public class CodeAllocationsContextBuilder: ICodeAllocationsContextBuilder, IAmACodeAllocationCalculatorDependency
    {
        /// <summary>
        /// Every strategy writes into the same context, so if two strategies call the same setter,
        /// the one that runs later replaces the dictionary set by the earlier one.
        /// </summary>
        private readonly IEnumerable<ICodeAllocationsBuilderStrategy> _strategies;

        /// <summary>
        /// Being private and nested, only this builder can create the context. The setters are
        /// explicit interface members, so callers holding it as ICodeAllocationsContext cannot
        /// reach them.
        /// </summary>
        private class CodeAllocationsContext: ICodeAllocationsContext, ICodeAllocationsContextForBuilder
        {
            /// <summary>
            /// Picks the direct or overhead item dictionary and returns the item's own allocations
            /// if it has an entry. Otherwise, unless the code set is Independent, it returns the
            /// allocations of the nearest ancestor item that has an entry.
            /// </summary>
            public ICodeAllocation[] GetCostScheduleItemAllocations(ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceUsageCalculatorContext usageContext)
            {
                // Any schedule type other than DirectCostSchedule is served from the overhead
                // dictionaries, here and again below.
                Dictionary<Guid, List<ICodeAllocation>> allocations = itemContext.CostScheduleType == CostScheduleType.DirectCostSchedule
                    ? DirectCostScheduleItemAllocations
                    : OverheadCostScheduleItemAllocations;

                // An empty or null dictionary cannot hold the item or any ancestor, so the parent
                // walk is skipped.
                if (allocations == null || allocations.Count == 0)
                {
                    return Array.Empty<ICodeAllocation>();
                }

                // The item's own entry wins over any ancestor's, even when its list is empty.
                // ToArray copies the elements, so changes to the returned array do not touch the
                // stored list.
                if (allocations.TryGetValue(itemContext.ScheduleItemCalculationModel.Id, out List<ICodeAllocation> itemAllocations))
                {
                    return itemAllocations.ToArray();
                }

                // Independent mode turns off inheritance, so an item without its own entry gets no
                // allocations.
                if (usageContext.CodeSet.InheritAllocationsMode == CodeSetInheritAllocationsMode.Independent)
                {
                    return Array.Empty<ICodeAllocation>();
                }

                // This lookup is only used to find the next parent ID while walking up the tree.
                IDictionary<Guid, ICostScheduleItemCalculationModel> costScheduleItemsById = itemContext.CostScheduleType == CostScheduleType.DirectCostSchedule
                    ? usageContext.DirectCostScheduleItemsById
                    : usageContext.OverheadCostScheduleItemsById;

                // Guid.Empty marks a root item. Example: C's parent is B, B's parent is A, and A's
                // parent is empty, with only A having allocations. C misses, then B misses, then
                // B's model gives A, and A hits, so A's allocations are returned.
                Guid parentCostScheduleItemId = itemContext.ScheduleItemCalculationModel.ParentId;
                while (parentCostScheduleItemId != Guid.Empty)
                {
                    if (allocations.TryGetValue(parentCostScheduleItemId, out List<ICodeAllocation> parentItemAllocations))
                    {
                        return parentItemAllocations.ToArray();
                    }

                    // If a parent is missing from the item lookup, the walk ends there and the
                    // result is empty.
                    parentCostScheduleItemId = costScheduleItemsById.TryGetValue(parentCostScheduleItemId, out ICostScheduleItemCalculationModel parentItem)
                        ? parentItem.ParentId
                        : Guid.Empty;
                }

                return Array.Empty<ICodeAllocation>();
            }

            /// <summary>
            /// Outer key is the schedule item ID and inner key is the estimate line ID. Because
            /// dictionary keys are unique, the filter yields at most one allocation.
            /// </summary>
            public ICodeAllocation[] GetCostScheduleCostEstimateLineAllocations(Guid costScheduleItemId, Guid costEstimateLineId, CostScheduleType costScheduleType)
            {
                Dictionary<Guid, ICodeAllocation> allocations = (costScheduleType == CostScheduleType.DirectCostSchedule
                        ? DirectCostEstimateLineAllocations
                        : OverheadCostEstimateLineAllocations)
                    .GetValueOrDefault(costScheduleItemId);

                // The null-conditional covers an item with no entry, and the coalesce turns that
                // into an empty array.
                return allocations
                           ?.Where(i => i.Key == costEstimateLineId)
                           .Select(i => i.Value)
                           .ToArray()
                       ?? Array.Empty<ICodeAllocation>();
            }

            /// <summary>
            /// Same two-level lookup as above, with the group resource ID as the outer key. It
            /// yields zero or one allocation.
            /// </summary>
            public ICodeAllocation[] GetGroupResourceCostEstimateLineAllocations(Guid groupResourceId, Guid costEstimateLineId)
            {
                Dictionary<Guid, ICodeAllocation> allocations = GroupResourceCostEstimateLineAllocationsByResourceId.GetValueOrDefault(groupResourceId);
                return allocations
                           ?.Where(i => i.Key == costEstimateLineId)
                           .Select(i => i.Value)
                           .ToArray()
                       ?? Array.Empty<ICodeAllocation>();
            }

            /// <summary>
            /// Yields zero or one allocation for the resource. There is no null fallback, because
            /// the dictionary starts empty rather than null.
            /// </summary>
            public ICodeAllocation[] GetResourceAllocations(Guid resourceId)
            {
                return ResourceAllocationsById
                    .Where(i => i.Key == resourceId)
                    .Select(i => i.Value)
                    .ToArray();
            }

            /// <summary>
            /// Outer key is the matrix ID and inner key is the template ID, so this returns zero or
            /// one allocation.
            /// </summary>
            public ICodeAllocation[] GetMatrixTemplateAllocations(Guid matrixId, Guid matrixTemplateId)
            {
                Dictionary<Guid, ICodeAllocation> allocations = MatrixTemplateAllocationsById.GetValueOrDefault(matrixId);

                return allocations
                           ?.Where(i => i.Key == matrixTemplateId)
                           .Select(i => i.Value)
                           .ToArray()
                       ?? Array.Empty<ICodeAllocation>();
            }

            /// <summary>
            /// Three levels: matrix, then template, then estimate line. A missing matrix or
            /// template falls through the null-conditionals to an empty array.
            /// </summary>
            public ICodeAllocation[] GetMatrixTemplateCostEstimateLineAllocations(Guid matrixId, Guid matrixTemplateId, Guid costEstimateLineId)
            {
                Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> allocationsByMatrixTemplateId = MatrixTemplateCostEstimateLineAllocationsById.GetValueOrDefault(matrixId);
                Dictionary<Guid, ICodeAllocation> allocations = allocationsByMatrixTemplateId?.GetValueOrDefault(matrixTemplateId);

                return allocations
                           ?.Where(i => i.Key == costEstimateLineId)
                           .Select(i => i.Value)
                           .ToArray()
                       ?? Array.Empty<ICodeAllocation>();
            }

            /// <summary>
            /// Each setter stores the strategy's dictionary by reference instead of merging it.
            /// Later changes the strategy makes to that dictionary therefore show up in queries.
            /// </summary>
            void ICodeAllocationsContextForBuilder.SetResourceAllocations(Dictionary<Guid, ICodeAllocation> resourceAllocations)
            {
                ResourceAllocationsById = resourceAllocations;
            }

            void ICodeAllocationsContextForBuilder.SetGroupResourceCostEstimateLineAllocations(Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> groupResourceCostEstimateLineAllocations)
            {
                GroupResourceCostEstimateLineAllocationsByResourceId = groupResourceCostEstimateLineAllocations;
            }

            void ICodeAllocationsContextForBuilder.SetOverheadCostEstimateLineAllocations(Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> overheadCostEstimateLineAllocations)
            {
                OverheadCostEstimateLineAllocations = overheadCostEstimateLineAllocations;
            }

            void ICodeAllocationsContextForBuilder.SetDirectCostEstimateLineAllocations(Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> directCostEstimateLineAllocations)
            {
                DirectCostEstimateLineAllocations = directCostEstimateLineAllocations;
            }

            void ICodeAllocationsContextForBuilder.SetOverheadCostScheduleItemAllocations(Dictionary<Guid, List<ICodeAllocation>> overheadCostScheduleItemAllocations)
            {
                OverheadCostScheduleItemAllocations = overheadCostScheduleItemAllocations;
            }

            void ICodeAllocationsContextForBuilder.SetDirectCostScheduleItemAllocations(Dictionary<Guid, List<ICodeAllocation>> directCostScheduleItemAllocations)
            {
                DirectCostScheduleItemAllocations = directCostScheduleItemAllocations;
            }

            void ICodeAllocationsContextForBuilder.SetMatrixTemplateAllocations(Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> matrixTemplateAllocations)
            {
                MatrixTemplateAllocationsById = matrixTemplateAllocations;
            }

            void ICodeAllocationsContextForBuilder.SetMatrixTemplateCostEstimateLineAllocations(Dictionary<Guid, Dictionary<Guid, Dictionary<Guid, ICodeAllocation>>> matrixTemplateCostEstimateLineAllocations)
            {
                MatrixTemplateCostEstimateLineAllocationsById = matrixTemplateCostEstimateLineAllocations;
            }

            /// <summary>
            /// Each dictionary starts empty, so queries for a kind that no strategy set return
            /// empty arrays instead of failing.
            /// </summary>
            private Dictionary<Guid, List<ICodeAllocation>> DirectCostScheduleItemAllocations { get; set; } = new Dictionary<Guid, List<ICodeAllocation>>();
            private Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> DirectCostEstimateLineAllocations { get; set; } = new Dictionary<Guid, Dictionary<Guid, ICodeAllocation>>();
            private Dictionary<Guid, List<ICodeAllocation>> OverheadCostScheduleItemAllocations { get; set; } = new Dictionary<Guid, List<ICodeAllocation>>();
            private Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> OverheadCostEstimateLineAllocations { get; set; } = new Dictionary<Guid, Dictionary<Guid, ICodeAllocation>>();
            private Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> GroupResourceCostEstimateLineAllocationsByResourceId { get; set; } = new Dictionary<Guid, Dictionary<Guid, ICodeAllocation>>();
            private Dictionary<Guid, ICodeAllocation> ResourceAllocationsById { get; set; } = new Dictionary<Guid, ICodeAllocation>();
            private Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> MatrixTemplateAllocationsById { get; set; } = new Dictionary<Guid, Dictionary<Guid, ICodeAllocation>>();
            private Dictionary<Guid, Dictionary<Guid, Dictionary<Guid, ICodeAllocation>>> MatrixTemplateCostEstimateLineAllocationsById { get; set; } = new Dictionary<Guid, Dictionary<Guid, Dictionary<Guid, ICodeAllocation>>>();
        }

        /// <summary>
        /// Callers supply the strategies, and their enumeration order decides which setter call
        /// lands last.
        /// </summary>
        public CodeAllocationsContextBuilder(IEnumerable<ICodeAllocationsBuilderStrategy> strategies)
        {
            _strategies = strategies;
        }

        /// <summary>
        /// The result depends only on the strategies and the code set passed in, and each call
        /// builds a new context.
        /// </summary>
        public ICodeAllocationsContext Build(ICodeSet codeSet)
        {
            ICodeAllocationsContextForBuilder context = new CodeAllocationsContext();

            // The strategies receive the same context instance, which exposes only the setters.
            _strategies.ForEach(i => i.ConstructAllocations(codeSet, context));

            // This cast always succeeds, because CodeAllocationsContext implements both
            // interfaces.
            return (ICodeAllocationsContext)context;
        }
    }
}
