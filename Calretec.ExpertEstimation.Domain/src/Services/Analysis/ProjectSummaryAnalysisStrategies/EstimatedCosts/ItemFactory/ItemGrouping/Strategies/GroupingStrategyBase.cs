/*
 * Shared helpers for strategies that group estimated-cost items into summary rows. Rows are built
 * with CreateSummaryItem, which fills unset filters from the grouping context. Resource results
 * are matched against those filters to accumulate unit quantities and carbon usage.
 * GeneratePublishedDtos then orders the rows by total and applies the display limit, folding the
 * overflow into one summarised row. It records each published row in the context's results for the
 * current level.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies
{
    public abstract class GroupingStrategyBase
    {
        protected SummaryItemDto CreateDto(AnalysisContext context, ItemGroupingContext groupingContext, string name, bool isSummaryItem)
        {
            // The new row hangs under the context's current summary item and takes the colours of
            // the current customisation.
            var dto = new GroupingSummaryItemDto(name)
            {
                Id = context.GenerateId(),
                ParentId = groupingContext.SummaryItemId,
                PrimaryColour = groupingContext.CurrentCustomisation.PrimaryColour,
                SecondaryColour = groupingContext.CurrentCustomisation.SecondaryColour,
                IsSummarisedItem = isSummaryItem
            };

            // Seeds a zero value for every key in NonGroupResourceTypes, so a row that gathers no
            // cost still carries an entry for each of these types.
            dto.AddSummaryItemValue(CommonConstants.NonGroupResourceTypes.ToDictionary(k => k, v => (decimal?)0));

            return dto;
        }

        protected SummaryItemInfo CreateSummaryItem(AnalysisContext context, ItemGroupingContext groupingContext, string name, List<Guid> ids = null, ResourceType? type = null, Guid? folderId = null, Guid? baseResourceId = null, List<Guid> includedFolderIds = null, bool isSummarisedItem = false)
        {
            SummaryItemDto item = CreateDto(context, groupingContext, name, isSummarisedItem);

            // An empty list replaces null so that later code, such as the overflow merge in
            // GeneratePublishedDtos, can call AddRange on CostScheduleItemIds.
            ids ??= new List<Guid>();

            // Each filter left null by the caller falls back to the matching value on the grouping
            // context.
            return new SummaryItemInfo(item, ids, type ?? groupingContext.ResourceType, folderId ?? groupingContext.ResourceTypeFolderId, baseResourceId ?? groupingContext.BaseResourceId, includedFolderIds ?? groupingContext.IncludedResourceTypeFolderIds);
        }

        protected Guid[] GetChildFoldersForFolderId(Guid parentId, IEnumerable<FolderDto> folders)
        {
            return folders.Where(f => f.ParentId == parentId).Select(f => f.Id).ToArray();
        }

        /// <summary>
        /// Returns the folder ids that should be included for a particular folderId provided. This is only valid if the folder itself is summary folderId
        /// </summary>
        protected IEnumerable<Guid> GetIncludedFolderIdsForSummarisedFolder(Guid folderId, HashSet<Guid> summarisedFolderIds, ItemGroupingContext groupingContext)
        {
            // Collects the folder and its descendants recursively, but stops at any child that is
            // itself summarised, since that child is handled as its own row. For example, A has
            // children B (summarised) and C, and C has child D; the result is {A, C, D}.
            var filterIds = new List<Guid> { folderId };

            foreach (var childFolderId in GetChildFoldersForFolderId(folderId, groupingContext.ResourceTypeCategoryLookup.Values.ToArray()))
            {
                if (summarisedFolderIds.Contains(childFolderId))
                {
                    continue;
                }
                else
                {
                    filterIds.AddRange(GetIncludedFolderIdsForSummarisedFolder(childFolderId, summarisedFolderIds, groupingContext));
                }
            }

            return filterIds.ToArray();
        }

        protected bool ResourceResultMatchesSummaryItemInfo(SummaryItemInfo item, IResourceCalculationResult calculationResult)
        {
            // Each filter applies only when it is set, so a row with no folder, type or base
            // resource matches every result. The folder test is gated on ResourceTypeFolderId but
            // checks membership in IncludedResourceTypeFolderIds.
            return (!item.ResourceTypeFolderId.HasValue || item.IncludedResourceTypeFolderIds.Contains(calculationResult.FolderId))
#pragma warning disable S1067 // Expressions should not be too complex
                && (!item.ResourceType.HasValue || item.ResourceType == calculationResult.ResourceType)
#pragma warning restore S1067 // Expressions should not be too complex
                && (!item.BaseResourceId.HasValue || item.BaseResourceId == calculationResult.Id);
        }

        protected void SetUnitQuantities(SummaryItemInfo item, ItemInformation scheduleItem, ItemGroupingContext groupingContext)
        {
            // Each entry pairs a resource id with the quantity this schedule item uses. Entries
            // with no calculated result, or whose result fails the row's filters, are skipped.
            scheduleItem.Result.CostEstimateResourceUsage.ResourceQuantities.ForEach(resourceUse =>
            {
                if (groupingContext.ResourceResultLookup.TryGetValue(resourceUse.Key, out IResourceCalculationResult resourceResult) && ResourceResultMatchesSummaryItemInfo(item, resourceResult))
                {
                    if (resourceResult.ResourceType == ResourceType.Other)
                    {
                        // For resources of type Other, only the quantity used is recorded, under
                        // the resource's own unit. Results with a blank unit add nothing.
                        if (resourceResult.Unit.IsNotNullOrWhiteSpace())
                        {
                            item.Item.UnitQuantities.MergeDecimalLookups(new Dictionary<string, decimal> { { resourceResult.Unit, resourceUse.Value } });
                        }
                    }
                    else
                    {
                        // For other resource types, the resource's per-unit quantities and carbon
                        // factor usage are merged in, with the quantity used passed alongside.
                        item.Item.UnitQuantities.MergeDecimalLookups(resourceResult.ResourceUsage.UnitQuantities, resourceUse.Value);
                        item.Item.CarbonFactorUsage.MergeDecimalLookups(resourceResult.CarbonFactorUsage, resourceUse.Value);
                    }
                }
            });
        }

        protected IEnumerable<SummaryItemDto> GeneratePublishedDtos(IEnumerable<SummaryItemInfo> summaryInfos, AnalysisContext context, ItemGroupingContext groupingContext)
        {
            // The ordering is deferred, so Count() and each foreach below sort the sequence again.
            var orderedSummaryItems = summaryInfos.OrderByDescending(i => i.Item.Total);

            #region Replacement for LimitDisplayedItemsCount

            var limitDisplayedItemsCount = groupingContext.CurrentCustomisation.LimitDisplayedItemsCount;

            // With 12 rows and a limit of 10, summaryCount is 2. The first 10 rows are kept and
            // the other 2 merge into "Summary of remaining 2 items". With a limit of 12 or more,
            // summaryCount is below 1 and every row is published as is.
            int? summaryCount = orderedSummaryItems.Count() - limitDisplayedItemsCount;

            if (limitDisplayedItemsCount == null || summaryCount < 1)
            {
                foreach (var orderedSummaryItem in orderedSummaryItems)
                {
                    orderedSummaryItem.Item.SetPercentages(context);

                    groupingContext.Results[groupingContext.CurrentLevel].Add(orderedSummaryItem);
                }

                return orderedSummaryItems.Select(i => i.Item).ToArray();
            }

            var summaryItems = new List<SummaryItemInfo>();

            // Uses the row-count difference from above as the label, so the wording matches the
            // number of rows folded in.
            var summarisedItems = CreateSummaryItem(context, groupingContext, string.Format("Summary of remaining {0} {1}", summaryCount, (summaryCount == 1) ? "item" : "items"), isSummarisedItem: true);

            var count = 0;
            foreach (var item in orderedSummaryItems)
            {
                if (count < limitDisplayedItemsCount)
                {
                    summaryItems.Add(item);
                }
                else
                {
                    // Only ids not already on the summarised row are added, which keeps its id
                    // lists free of duplicates as more rows merge in.
                    var costScheduleIds = item.CostScheduleItemIds.Where(i => !summarisedItems.CostScheduleItemIds.Contains(i)).ToArray();
                    var includedResourceTypeFolderIds = item.IncludedResourceTypeFolderIds.Where(i => !summarisedItems.IncludedResourceTypeFolderIds.Contains(i)).ToArray();

                    summarisedItems.CostScheduleItemIds.AddRange(costScheduleIds);
                    summarisedItems.IncludedResourceTypeFolderIds.AddRange(includedResourceTypeFolderIds);

                    // The overflow row's values are added into the single summarised row.
                    summarisedItems.Item.AddSummaryItemValueFromSourceItem(item.Item);

                    //remove the result if it has been added
                    if (!groupingContext.Results.IsNullOrEmpty() && groupingContext.Results.ContainsKey(groupingContext.CurrentLevel) && groupingContext.Results[groupingContext.CurrentLevel].Contains(item))
                    {
                        groupingContext.Results[groupingContext.CurrentLevel].Remove(item);
                    }
                }

                count++;
            }

            // The summarised row goes last, after the kept rows, which are already in descending
            // order of total.
            summaryItems.Add(summarisedItems);

            foreach (var item in summaryItems)
            {
                // Percentages are set only after merging is done, so the summarised row's share
                // reflects every row folded into it.
                item.Item.SetPercentages(context);

                groupingContext.Results[groupingContext.CurrentLevel].Add(item);
            }

            return summaryItems.Select(i => i.Item).ToArray();
            #endregion

        }



        protected static ResourceUsage ConsumedUsageForItem(ItemInformation itemInfo, ItemGroupingContext groupingContext, Guid parent)
        {
            // When usage has been collated for the parent, the item's entry is used, or an empty
            // ResourceUsage if it has none. Otherwise the item's own cost estimate usage is
            // returned.
            return groupingContext.CollatedResourceUsage.TryGetValue(parent, out Dictionary<Guid, ResourceUsage> resourceUsageLookup) ? resourceUsageLookup.GetValueOrDefault(itemInfo.Item.Id) ?? new ResourceUsage() : itemInfo.Result.CostEstimateResourceUsage;
        }
    }
}
