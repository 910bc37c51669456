/*
 * Shared helpers for cost schedule calculators. The item tree is passed either as a lookup by id
 * or as arrays of children keyed by parent id, with root items under Guid.Empty.
 * GetItemsToCalculate widens a set of changed ids into every related item that must be
 * recalculated. CalculateItemTotal then walks each root's subtree depth first, finishing children
 * before their parent, and writes totals, rates and usage into the result objects in place. The
 * heading and resource-type helpers roll values up from children to parents, and
 * SetEffectiveExclusion pushes exclusion down from parents to children.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CostSchedule
{
    using Interfaces;
    using ExpertEstimation.Extensions;
    using System;
    using System.Collections.Generic;
    using Serilog;
    using System.Linq;
    using ExpertEstimation.Interfaces;
    using Calculations.CalculatedEntities;
    using Enums;
    using Entities.CostSchedule;
    using Utils;
    using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

    /// <summary>
    /// Abstract base; subclasses supply the unit of work that the aggregate-writing base class
    /// receives.
    /// </summary>
    public abstract class CostScheduleCalculatorDomainService : DomainServiceThatWritesAggregates
    {
        protected CostScheduleCalculatorDomainService(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Maps each id to its EffectiveParentId, drops Guid.Empty (no effective parent) and
        /// removes duplicates, so two siblings yield one parent id. An id missing from itemsById
        /// makes the indexer throw.
        /// </summary>
        protected HashSet<Guid> GetEffectiveParentItemIds<T>(IDictionary<Guid, T> itemsById, params Guid[] itemIds) where T : ICostScheduleItem
        {
            return itemIds.Select(id => itemsById[id].EffectiveParentId)
                .Where(id => id != Guid.Empty)
                .ToHashSet();
        }
        /// <summary>
        /// Collects the ancestors of all the given ids into one set. The given ids are not added
        /// unless one of them is an ancestor of another.
        /// </summary>
        protected HashSet<Guid> GetAncestorItemIds<T>(IDictionary<Guid, T> itemsById, params Guid[] itemIds) where T : ICostScheduleItem
        {
            var ancestorIds = new HashSet<Guid>();
            itemIds.ForEach(id => GetAncestorItemIds(itemsById, id, ancestorIds));
            return ancestorIds;
        }

        /// <summary>
        /// Climbs ParentId links until Guid.Empty. For example, C under B under A under the root
        /// adds B and then A. Every parent on the way must be present in itemsById.
        /// </summary>
        protected void GetAncestorItemIds<T>(IDictionary<Guid, T> itemsById, Guid itemId,
            HashSet<Guid> ancestorIds) where T : ICostScheduleItem
        {
            var parentId = itemsById[itemId].ParentId;
            if (parentId != Guid.Empty)
            {
                ancestorIds.Add(parentId);
                GetAncestorItemIds(itemsById, parentId, ancestorIds);
            }
        }

        /// <summary>
        /// Returns all descendants, at any depth, of the given parent ids, matched on ParentId; the
        /// starting ids themselves are not included.
        /// </summary>
        protected HashSet<Guid> GetChildItemIds<T>(IReadOnlyCollection<T> items,
            params Guid[] effectiveParentIds) where T : ICostScheduleItem
        {
            var childIds = new HashSet<Guid>();
            GetChildItemIds(items, effectiveParentIds, childIds);
            return childIds;
        }

        /// <summary>
        /// Works one level at a time: it finds the items whose ParentId is in the current level and
        /// adds them, then recurses with those items as the next level. It stops at the first empty
        /// level. Each level scans every item, so the cost grows with item count times depth.
        /// </summary>
        protected void GetChildItemIds<T>(IReadOnlyCollection<T> items, Guid[] effectiveParentIds,
            HashSet<Guid> childIds) where T : ICostScheduleItem
        {
            var unCalculatedChildIds = items.Where(csi => effectiveParentIds.Contains(csi.ParentId))
                .Select(csi => csi.Id).ToArray();

            if (unCalculatedChildIds.Any())
            {
                childIds.AddRange(unCalculatedChildIds);
                GetChildItemIds(items, unCalculatedChildIds, childIds);
            }
        }

        /// <summary>
        /// Turns the context's changed ids into the full set of items to recalculate, ordered by
        /// LineNumber.
        /// </summary>
        protected IReadOnlyCollection<TItem> GetItemsToCalculate<TItem, TResult>(ProjectScheduledCalculationContext context,
            IDictionary<Guid, TItem> itemsById, IReadOnlyCollection<TResult> results)
            where TItem : ICostScheduleItem
            where TResult : ICostScheduleItemCalculationResult
        {
            // A null or empty id list means a full recalculation of every item.
            if (context.Ids.IsNullOrEmpty())
            {
                Log.Debug("[CSCDS] - GetItemsToCalculate - Context has no Ids. Will calculate all.");
                return itemsById.Values.OrderBy(i => i.LineNumber).ToArray();
            }

            var idsToCalculate = new HashSet<Guid>(context.Ids);

            // Ancestors are included because their totals are rolled up from the changed items.
            var parents = GetAncestorItemIds(itemsById, context.Ids.ToArray());

            idsToCalculate.AddRange(parents);

            var allItems = itemsById.Values.ToArray();

            //Get children
            var children = GetChildItemIds(allItems, context.Ids.ToArray());

            idsToCalculate.AddRange(children);

            // Siblings are found through the effective parent. All of its descendants are added,
            // not only its direct children, because GetChildItemIds recurses.
            var effectiveParentItemIds = GetEffectiveParentItemIds(itemsById, context.Ids.ToArray());

            //Get effective parent children i.e. siblings
            var effectiveChildren = GetChildItemIds(allItems, effectiveParentItemIds.ToArray());

            idsToCalculate.AddRange(effectiveChildren);

            // Summation results are recalculated on every partial run, whatever changed.
            var summationIds = results.Where(r => r.IsSummation).Select(r => r.Id);

            idsToCalculate.AddRange(summationIds);

            // Filtering against allItems drops any collected id, such as a summation result id,
            // that has no matching item.
            var joinedItems = allItems.Where(csi => idsToCalculate.Contains(csi.Id))
                .OrderBy(i => i.LineNumber).ToArray();

            // The joined line numbers are built only for the verbose log.
            var lineNumbers = string.Join(",", joinedItems.Select(i => i.LineNumber).ToArray());
            Log.Verbose("[CSCDS] - GetItemsToCalculate - The following items require calculation ({lineNumbers}).",
                lineNumbers);

            return joinedItems;
        }

        /// <summary>
        /// Rebuilds per-resource-type cost totals from resource usage. All types are reset to null
        /// first, so a null EstimatedRate leaves every type null, and types with no usage stay
        /// null. Quantities are grouped by resource because a resource may appear more than once.
        /// Each sum is multiplied by that resource's CalculatedRate, and the results are summed by
        /// ResourceType. For example, R1 with 2+3 units at 10 gives 50 and R2 with 4 units at 5
        /// gives 20; if both are the same type, that type becomes 70. Each resource id must be in
        /// resourceResults, and its summary must cast to IResourceForAccumulatingUsage.
        /// </summary>
        public void CalculateResourceTypeTotals(ICostScheduleItemCalculationResult result,
            IDictionary<Guid, IResourceCalculationResultSummary> resourceResults)
        {
            var resourceTypeTotals = result.ResourceTypeTotals;
            resourceTypeTotals.ResetValues(null);

            if (result.EstimatedRate == null)
            {
                return;
            }

            var resourceTotals =
                result.ResourceUsage.ResourceQuantities.GroupBy(rq => rq.Key)
                    .Select(g => new { g, quantity = g.Sum(rq => rq.Value) })
                    .Select(a => new { a, rate = resourceResults[a.g.Key].CalculatedRate })
                    .Select(a => new { resourceId = a.a.g.Key, total = a.a.quantity * a.rate });
            var resourceTypeResults = resourceTotals.Select(rt => new
            {
                resourceType = ((IResourceForAccumulatingUsage)resourceResults[rt.resourceId]).ResourceType,
                rt
            })
                .GroupBy(a => a.resourceType, a => a.rt)
                .Select(g => new { resourceType = g.Key, total = g.Sum(r => r.total) });
            var calculatedResourceTypeTotals =
                resourceTypeResults.ToDictionaryWithCapacity(x => x.resourceType, x => x.total);
            foreach (var key in calculatedResourceTypeTotals.Keys)
            {
                resourceTypeTotals[key] = calculatedResourceTypeTotals[key];
            }
        }

        /// <summary>
        /// Overwrites each heading's totals with the sum of its listed items. Only items that are
        /// contributing, not excluded from the project, not non-contributing formulas, and that
        /// have a result are counted. Null totals count as zero.
        /// </summary>
        public void CalculateHeadingTotals<T, TCostScheduleItemType>(IDictionary<TCostScheduleItemType, TCostScheduleItemType[]>
        itemsByHeadingId, List<T> costScheduleResults)
            where T : ICostScheduleItemCalculationResult where TCostScheduleItemType : ICostScheduleItem
        {
            if (itemsByHeadingId.None())
            {
                return;
            }

            var resultLookup = costScheduleResults.ToDictionaryWithCapacity(i => i.Id);

            // Headings are processed from the highest line number down. If a heading's list
            // contains another heading with a higher line number, that heading's totals are
            // already final when they are read.
            var itemDictionaryItems =
                itemsByHeadingId.OrderByDescending(i => i.Key.LineNumber);

            foreach (var headingItem in itemDictionaryItems)
            {
                // Every heading must have a result, or the lookup throws.
                var parentResultLookup = resultLookup[headingItem.Key.Id];

                var itemResults =
                    headingItem.Value.Where(r => !r.ExcludedFromProject && r.ItemType == CostScheduleItemType.Contributing && !r.IsNonContributingFormula)
                        .Where(r => resultLookup.ContainsKey(r.Id)).ToArray();

                parentResultLookup.EstimatedTotal = itemResults.Sum(r => resultLookup[r.Id].EstimatedTotal.GetValueOrDefault());

                parentResultLookup.AnticipatedTotal = itemResults.Sum(r => resultLookup[r.Id].AnticipatedTotal.GetValueOrDefault());

                // Every ResourceType value is rewritten, so types from an earlier run do not
                // survive.
                foreach (ResourceType resourceType in Enum.GetValues(typeof(ResourceType)))
                {
                    parentResultLookup.ResourceTypeTotals[resourceType] = itemResults.Sum(r => resultLookup[r.Id].ResourceTypeTotals[resourceType]);
                }

                // Usage is cleared before being re-added from the children, so repeated runs do
                // not accumulate; carbon factor usage is replaced in the same way by a fresh
                // merge.
                parentResultLookup.ResourceUsage.Clear();

                parentResultLookup.ResourceUsage.AddQuantities(itemResults.Select(r => resultLookup[r.Id].ResourceUsage));
                parentResultLookup.CombinedCarbonFactorUsage = itemResults.Select(r => resultLookup[r.Id].CombinedCarbonFactorUsage).MergeDecimalLookups();
            }
        }

        /// <summary>
        /// Computes totals for each root subtree. An empty lookup does nothing; otherwise a
        /// Guid.Empty entry must exist. Only roots in Standard mode, or contributing formulas, are
        /// started from here, so subtrees under other roots are not visited. The roots are handed
        /// to ExecuteAsParallelForEach with the context's cancellation token.
        /// </summary>
        public void CalculateParentTotals<TCostScheduleItemType>(
            IDictionary<Guid, TCostScheduleItemType[]> itemsByParentId,
            Dictionary<Guid, ICostScheduleItemCalculationResult> results,
            IDictionary<Guid, ICostScheduleItemCalculationResult> allResults, bool calculateUnfinishedItems, ProjectScheduledCalculationContext projectScheduledCalculationContext) where TCostScheduleItemType : ICostScheduleItem
        {
            if (!itemsByParentId.Any())
            {
                return;
            }
           
            var nonResourceRootItems = itemsByParentId[Guid.Empty].Where(i => i.Mode == CostScheduleItemMode.Standard || i.IsContributingFormula).OrderBy(i => i.LineNumber).ToArray();
            
            nonResourceRootItems.ExecuteAsParallelForEach(item => CalculateItemTotal(item, itemsByParentId, results, allResults, calculateUnfinishedItems), 
                projectScheduledCalculationContext.CancellationToken);
        }

        /// <summary>
        /// Starts every root as not excluded and lets the private overload pass the flag down. An
        /// empty lookup does nothing; otherwise a Guid.Empty entry must exist.
        /// </summary>
        public static void SetEffectiveExclusion<TCostScheduleItemType>(IDictionary<Guid, TCostScheduleItemType[]> itemsByParentId, IDictionary<Guid, ICostScheduleItemCalculationResult> resultsById, bool calculateUnfinishedItems) where TCostScheduleItemType : ICostScheduleItem
        {
            if (!itemsByParentId.Any())
            {
                return;
            }

            foreach (var costScheduleItem in itemsByParentId[Guid.Empty])
            {
                SetEffectiveExclusion(itemsByParentId, resultsById, costScheduleItem, false, calculateUnfinishedItems);
            }
        }

        /// <summary>
        /// Post-order roll-up for one item. It snapshots the item's current values, recurses into
        /// its children, sums their results, and writes the item's totals and rates. Children are
        /// read from allResults, while the item's own result comes from results. An item with no
        /// result still has its children processed.
        /// </summary>
        private static void CalculateItemTotal<TCostScheduleItemType>(TCostScheduleItemType item,
            IDictionary<Guid, TCostScheduleItemType[]> itemsByParentId,
            IDictionary<Guid, ICostScheduleItemCalculationResult> results,
            IDictionary<Guid, ICostScheduleItemCalculationResult> allResults, bool calculateUnfinishedItems) where TCostScheduleItemType : ICostScheduleItem
        {
            var estimatedTotal = 0M;
            decimal? anticipatedTotal = 0M;

            if (results.TryGetValue(item.Id, out var summaryResult))
            {
                if (summaryResult != null)
                {
                    // take snapshot value at point of calculations
                    summaryResult.CostEstimateEstimatedTotal = summaryResult.EstimatedTotal;
                    summaryResult.CostEstimateEstimatedRate = summaryResult.EstimatedRate;
                    summaryResult.ItemAnticipatedRate = summaryResult.AnticipatedRate;
                    summaryResult.ItemAnticipatedTotal = summaryResult.AnticipatedTotal;
                    summaryResult.ItemAnticipatedPercentageDifference = summaryResult.AnticipatedPercentageDifference;
                    summaryResult.AnticipatedPercentageDifference = summaryResult.AnticipatedPercentageDifference;
                    summaryResult.ResourceTypeCostEstimateTotals.UpdateFrom(summaryResult.ResourceTypeTotals);
                    summaryResult.CostEstimateResourceUsage.AddQuantities(new[] { summaryResult.ResourceUsage });

                    estimatedTotal = summaryResult.EstimatedTotal ?? 0M;
                    anticipatedTotal = summaryResult.AnticipatedTotal ?? 0M;
                }
            }

            var childResults = Array.Empty<ICostScheduleItemCalculationResult>();
            if (itemsByParentId.TryGetValue(item.Id, out var childItems))
            {
                var children =
                    childItems.OrderBy(i => i.LineNumber).ToArray();

                // Children are calculated first, so the sums below read their finished values.
                children.ForEach(c =>
                    CalculateItemTotal(c, itemsByParentId, results, allResults, calculateUnfinishedItems));

                // Estimated sums count only included children. Anticipated sums count every child,
                // whether included or not; summation results are left out of both.
                var childIds = children.Where(i => i.IsIncludedInCalculations(calculateUnfinishedItems)).Select(i => i.Id).ToHashSet();
                var allChildIds = children.Select(i => i.Id).ToHashSet();

                childResults = allResults.Values.Where(r => childIds.Contains(r.Id) && r.IsSummation == false)
                    .ToArray();
                var unCalculatedChildResults = allResults.Values
                    .Where(r => allChildIds.Contains(r.Id) && r.IsSummation == false).ToArray();

                estimatedTotal += childResults.Sum(i => i.EstimatedTotal.GetValueOrDefault());

                var unCalculatedTotal = unCalculatedChildResults.Sum(i => i.AnticipatedTotal.GetValueOrDefault());

                anticipatedTotal = anticipatedTotal + unCalculatedTotal;
            }

            if (summaryResult != null)
            {
                // Contributing items take the summed totals only when included. Rate-only items
                // add rate × quantity to the local sums, with null read as zero. Only root
                // rate-only items gather child resource and matrix usage. A rate-only item's
                // EstimatedTotal is not rewritten here; its sum only feeds the rate below.
                switch (item.ItemType)
                {
                    case CostScheduleItemType.Contributing:
                        if (item.IsIncludedInCalculations(calculateUnfinishedItems))
                        {
                            summaryResult.EstimatedTotal = estimatedTotal;
                            summaryResult.AnticipatedTotal = anticipatedTotal.IsNotNullOrZero() ? anticipatedTotal : null;
                            CombineChildResourceTypeValues(summaryResult, childResults);
                            CombineChildMatrixItemUsage(summaryResult, childResults);
                        }

                        break;

                    case CostScheduleItemType.RateOnly:
                        estimatedTotal += summaryResult.EstimatedRate.GetValueOrDefault() * item.Quantity.GetValueOrDefault();
                        anticipatedTotal = anticipatedTotal + summaryResult.AnticipatedRate.GetValueOrDefault() *
                                                             item.Quantity.GetValueOrDefault();

                        if (item.IsRoot)
                        {
                            CombineChildResourceTypeValues(summaryResult, childResults);
                            CombineChildMatrixItemUsage(summaryResult, childResults);
                        }

                        break;
                }

                if (item.IsIncludedInCalculations(calculateUnfinishedItems))
                {
                    // Division by a nullable quantity gives a null rate when the quantity is null.
                    // A zero quantity gives a zero rate, as in the item calculators.
                    summaryResult.EstimatedRate = item.Quantity == 0M ? 0M : estimatedTotal / item.Quantity;
                }
                else
                {
                    // An item left out of calculations loses its estimated values and usage, but
                    // keeps its anticipated figures.
                    summaryResult.EstimatedTotal = null;
                    summaryResult.EstimatedRate = null;
                    summaryResult.ResourceTypeTotals.ResetValues(null);
                    summaryResult.MatrixItemUsage.Clear();
                    summaryResult.ResourceUsage.Clear();
                }

                // A zero quantity, or a zero result, gives a null anticipated rate. So the
                // percentage below is null rather than a division by zero. For example, an
                // estimated rate of 110 against an anticipated rate of 100 gives 0.1.
                var rate = item.Quantity == 0M ? null : anticipatedTotal / item.Quantity;

                summaryResult.AnticipatedRate = rate.IsNotNullOrZero() ? rate : null;
                summaryResult.AnticipatedTotal = anticipatedTotal.IsNotNullOrZero() ? anticipatedTotal : null;
                summaryResult.AnticipatedPercentageDifference = (summaryResult.EstimatedRate - summaryResult.AnticipatedRate) / summaryResult.AnticipatedRate;
            }
        }

        /// <summary>
        /// Adds the contributing children's resource usage and carbon factor usage to the item's
        /// own, and sets resource-type totals to the item's value plus the children's sums.
        /// </summary>
        private static void CombineChildResourceTypeValues(ICostScheduleItemCalculationResult itemResult,
            IReadOnlyCollection<ICostScheduleItemCalculationResult> childResults)
        {
            if (!childResults.Any())
            {
                return;
            }

            var childrenToCalculate = childResults.Where(i => i.ItemType == CostScheduleItemType.Contributing).ToArray();

            itemResult.ResourceUsage.AddQuantities(childrenToCalculate.Select(r => r.ResourceUsage));

            foreach (var childCostScheduleItemResult in childrenToCalculate)
            {
                itemResult.CombinedCarbonFactorUsage.MergeDecimalLookups(
                       childCostScheduleItemResult.CombinedCarbonFactorUsage);
            }

            var rolledUpTotals = RollUpResourceTypeTotals(itemResult.ResourceTypeTotals,
                childrenToCalculate.SelectMany(r => r.ResourceTypeTotals));

            itemResult.ResourceTypeTotals.UpdateFrom(rolledUpTotals);
        }

        /// <summary>
        /// Adds matrix usage only from contributing children; with no children, nothing changes.
        /// </summary>
        private static void CombineChildMatrixItemUsage(ICostScheduleItemCalculationResult itemResult,
           IReadOnlyCollection<ICostScheduleItemCalculationResult> childResults)
        {
            if (!childResults.Any())
            {
                return;
            }

            var childrenToCalculate = childResults.Where(i => i.ItemType == CostScheduleItemType.Contributing).ToArray();

            itemResult.MatrixItemUsage.AddQuantities(childrenToCalculate.Select(r => r.MatrixItemUsage));
        }

        /// <summary>
        /// Produces a total only for the resource types present among the children, with the item's
        /// null value read as zero. A sum of zero becomes null. For example, an item value of 10
        /// plus children's 5 and 15 gives 30.
        /// </summary>
        private static IDictionary<ResourceType, decimal?> RollUpResourceTypeTotals(
            IDictionary<ResourceType, decimal?> itemResourceTypeTotals,
            IEnumerable<KeyValuePair<ResourceType, decimal?>> childResourceTypeTotals)
        {
            var resultResourceTypeTotals = childResourceTypeTotals.GroupBy(rtt => rtt.Key)
                .Select(g => new
                {
                    g,
                    newRT = g.Sum(kvp => kvp.Value.GetValueOrDefault()) + (itemResourceTypeTotals.TryGetValue(g.Key, out var v) ? v.GetValueOrDefault() : 0M)
                })
                .Select(x => new { resourceType = x.g.Key, total = x.newRT })
                .ToDictionaryWithCapacity(x => x.resourceType, x => x.total == 0M ? null : (decimal?)x.total);
            return resultResourceTypeTotals;
        }

        /// <summary>
        /// Items without a result stop the walk, so their descendants keep their previous flags.
        /// </summary>
        private static void SetEffectiveExclusion<TCostScheduleItemType>(IDictionary<Guid, TCostScheduleItemType[]> itemsByParentId, IDictionary<Guid, ICostScheduleItemCalculationResult> results, ICostScheduleItem item, bool isEffectivelyExcluded, bool calculateUnfinishedItems) where TCostScheduleItemType : ICostScheduleItem
        {
            if (!results.ContainsKey(item.Id))
            {
                return;
            }

            // Text-only items pass on their parent's flag unchanged. Any other item that is not
            // included or not contributing becomes excluded. The flag is only ever set to true on
            // the way down, so every descendant of an excluded item is excluded too.
            if (item.Mode != CostScheduleItemMode.TextOnly)
            {
                if (!item.IsIncludedInCalculations(calculateUnfinishedItems) || item.ItemType != CostScheduleItemType.Contributing)
                {
                    isEffectivelyExcluded = true;
                }
            }

            results[item.Id].IsEffectivelyExcluded = isEffectivelyExcluded;

            if (itemsByParentId.TryGetValue(item.Id, out var childItems))
            {
                childItems.OrderBy(i => i.LineNumber).ToArray()
                    .ForEach(c => SetEffectiveExclusion(itemsByParentId, results, c, isEffectivelyExcluded, calculateUnfinishedItems));
            }
        }

        /// <summary>
        /// Sums the anticipated value of qualifying unfinished results. A result's AnticipatedTotal
        /// is used when present, otherwise Quantity × AnticipatedRate, otherwise zero. For example,
        /// a null total with quantity 3 and rate 20 adds 60.
        /// </summary>
        protected static decimal CalculateAnticipatedTotal(IEnumerable<ICostScheduleItem> costScheduleItems, IEnumerable<ICostScheduleItemCalculationResult> calculationResults, bool calculateUnfinishedTotals)
        {
            var allContributingItemIds = costScheduleItems.Where(costScheduleItem => costScheduleItem.IsContributingItem && !costScheduleItem.ExcludedFromProject).Select(costScheduleItem => costScheduleItem.Id).ToHashSet();
            return calculationResults.Where(calculationResult => IsValidUnfinishedResult(calculationResult, allContributingItemIds, calculateUnfinishedTotals)).Sum(calculationResult => calculationResult.AnticipatedTotal ?? calculationResult.Quantity * calculationResult.AnticipatedRate ?? 0);
        }

        /// <summary>
        /// A result qualifies if it is unfinished, has a quantity, and belongs to a contributing
        /// item not excluded from the project. When calculateUnfinishedTotals is true, it must also
        /// use no resources.
        /// </summary>
        private static bool IsValidUnfinishedResult(ICostScheduleItemCalculationResult calculationResult, IEnumerable<Guid> contributingItemIds, bool calculateUnfinishedTotals)
        {
            return calculationResult.ItemState == CostScheduleItemState.Unfinished && calculationResult.Quantity != null &&
                   contributingItemIds.Contains(calculationResult.Id) &&
                   (!calculateUnfinishedTotals || calculationResult.ResourceUsage.Resources.None());
        }
    }
}
