/*
 * Groups the current items by the non-group resources they consume, making one summary item per
 * resource. Execute first picks which resources to summarise and creates an empty summary for
 * each. It then visits every current item and, for each chosen resource the item uses, adds that
 * item's quantity to the matching summary and records the item id. The finished summaries become
 * published DTOs appended to the context's items.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies
{
    [GroupingStrategy(CustomisedGroupingEnum.BaseResource)]
    public class BaseResourceGroupingStrategy : GroupingStrategyBase, IGroupingStrategy
    {
        public void Execute(AnalysisContext context, ItemGroupingContext groupingContext, Guid parent)
        {
            HashSet<Guid> resourcesToSummarise = DetermineResourcesToSummarise(groupingContext, parent);
            
            IDictionary<Guid, IResourceCalculationResult> resultsForAccumulatingUsage = groupingContext.ResourceResultLookup;

            Dictionary<Guid, SummaryItemInfo> summaryItemsByResourceId = new();

            foreach (Guid resourceToSummariseId in resourcesToSummarise)
            {
                // Every id from DetermineResourcesToSummarise comes from ResourceResultLookup, so
                // this check guards the indexer below.
                if (resultsForAccumulatingUsage.ContainsKey(resourceToSummariseId))
                {
                    IResourceCalculationResult resource = resultsForAccumulatingUsage[resourceToSummariseId];

                    SummaryItemInfo itemInfo = CreateSummaryItem(context, groupingContext, resource.Name, null, null, null, resourceToSummariseId);

                    // Each summary starts with the parent's collated usage, or the default value
                    // when the parent has no entry.
                    itemInfo.ConsumedResourceUsage = groupingContext.CollatedResourceUsage.GetValueOrDefault(parent);

                    summaryItemsByResourceId.Add(resourceToSummariseId, itemInfo);
                }
            }

            foreach (Guid itemId in groupingContext.CurrentItemIds)
            {
                if (!groupingContext.ItemLookup.TryGetValue(itemId, out var itemInfo))
                {
                    continue;
                }

                // Only resources that got a summary above matter here, so an item that uses none
                // of them adds nothing.
                Guid[] resourcesWithProperFolders = ConsumedUsageForItem(itemInfo, groupingContext, parent)
                    .Resources
                    .Where(rId => summaryItemsByResourceId.ContainsKey(rId))
                    .ToArray();

                if (resourcesWithProperFolders.None())
                {
                    continue;
                }

                foreach (var resourceId in resourcesWithProperFolders)
                {
                    var quantity = ConsumedUsageForItem(itemInfo, groupingContext, parent).ResourceQuantities[resourceId];

                    // you need the unit to be set on the resource in the result
                    Dictionary<string, decimal> unitQuantities = [];

                    // Unit quantities are keyed by the resource's unit, so a unit of "m3" and a
                    // quantity of 12 give {"m3": 12}. Without a unit the map stays empty.
                    if (resultsForAccumulatingUsage[resourceId].Unit is not null)
                    {
                        unitQuantities[resultsForAccumulatingUsage[resourceId].Unit] = quantity;
                    }

                    // This usage holds only this one resource, so the summary's totals grow only
                    // by what this item consumed of it.
                    ResourceUsage resourceUsage = new ResourceUsage(new Dictionary<Guid, decimal> { { resourceId, quantity } }, unitQuantities);

                    SummaryItemInfo summary = summaryItemsByResourceId[resourceId];

                    summary.Item.AddToTotals(resourceUsage, groupingContext);

                    summary.CostScheduleItemIds.Add(itemId);

                    SetUnitQuantities(summary, itemInfo, groupingContext);
                }
            }

            var summaryItems = GeneratePublishedDtos(summaryItemsByResourceId.Values, context, groupingContext);

            context.Items.AddItems(summaryItems);
        }

        /// <summary>
        /// At level 0 the result is every non-group resource, whether or not an item uses it. At
        /// deeper levels it keeps the non-group resources that at least one current item consumes
        /// under the parent. If a base resource is set, the result narrows to that one id, or to
        /// none if no item uses it. Otherwise the folder filter and the resource type filter also
        /// apply.
        /// </summary>
        private HashSet<Guid> DetermineResourcesToSummarise(ItemGroupingContext groupingContext, Guid parent)
        {
            // only cost resources
            var resources = groupingContext.ResourceResultLookup.Values.Where(r => r.ResourceType != ResourceType.Group);

            if (groupingContext.CurrentLevel == 0)
            {
                return resources
                    .Select(r => r.Id)
                    .ToHashSet();
            }


            var set1 = resources
                .Select(r => r.Id)
                .Where(rId =>
                {
                    var inItems = false;
                    foreach (var itemId in groupingContext.CurrentItemIds)
                    {
                        if (!groupingContext.ItemLookup.TryGetValue(itemId, out var itemInfo))
                        {
                            continue;
                        }

                        // Returns true on the first current item whose usage under the parent
                        // includes the resource. With three items where only the second uses it,
                        // the loop stops at the second.
                        inItems = ConsumedUsageForItem(itemInfo, groupingContext, parent).ResourceQuantities.ContainsKey(rId);

                        if (inItems)
                        {
                            return true;
                        }
                    }

                    return inItems;
                })
                .ToArray();

            if (groupingContext.BaseResourceId != null)
            {
                return set1.Contains(groupingContext.BaseResourceId.Value)
                    ? [groupingContext.BaseResourceId.Value]
                    : [];
            }

            var resourceResults = groupingContext.ResourceResultLookup.Values.ToArray();

            // Keeps resources in an included folder. When neither a folder nor any included
            // folders are set, every resource passes.
            var set2 = resourceResults.Where(r => groupingContext.IncludedResourceTypeFolderIds.Contains(r.FolderId) ||
                                                  (groupingContext.ResourceTypeFolderId is null &&
                                                   groupingContext.IncludedResourceTypeFolderIds.IsNullOrEmpty()))
                .Select(r => r.Id)
                .ToArray();

            // A null resource type lets every resource through.
            var set3 = resourceResults.Where(r => groupingContext.ResourceType is null ||
                                                  r.ResourceType == groupingContext.ResourceType)
                .Select(r => r.Id)
                .ToArray();

            var sets = new HashSet<IEnumerable<Guid>>
                { set1, set2, set3 };

            // Intersects the three separate arrays, and the order the set yields them in does not
            // change the result. An id survives only if it is used, matches the folder filter and
            // matches the type filter.
            return sets
                .Skip(1)
                .Aggregate(new HashSet<Guid>(sets.First()), (h, e) =>
                {
                    h.IntersectWith(e);
                    return h;
                });
        }
    }
}
