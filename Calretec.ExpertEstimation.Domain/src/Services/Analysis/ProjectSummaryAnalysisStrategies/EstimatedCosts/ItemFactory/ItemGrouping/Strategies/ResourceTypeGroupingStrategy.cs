/*
 * Splits the current cost schedule items into one summary item per resource type.
 * DetermineResourceTypesToAnalyse picks the types, narrowing them by any resource type, folder or
 * base resource filter from earlier levels. For each type, Execute then collects the items that
 * consume at least one resource of that type and sums only those resources' quantities. Each kept
 * summary item goes into groupingContext.Results at the current level and, as published DTOs, into
 * context.Items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies
{
    [GroupingStrategy(CustomisedGroupingEnum.ResourceType)]
    public class ResourceTypeGroupingStrategy : GroupingStrategyBase, IGroupingStrategy
    {
        #region Implementation of IGroupingStrategy

        public void Execute(AnalysisContext context, ItemGroupingContext groupingContext, Guid parent)
        {
            var itemsToAdd = new List<SummaryItemInfo>();

            var resourceTypes = DetermineResourceTypesToAnalyse(groupingContext, parent);

            var resourceResultsById = groupingContext.ResourceResultLookup;

            resourceTypes.ForEach(resourceType =>
            {
                var name = resourceType.ToDescription();

                // ResourceType.Other.ToString() is "Other", so a project title that differs from
                // it replaces the enum description as the row name.
                if (resourceType == ResourceType.Other && context.Project.OtherResourceTypeTitle != ResourceType.Other.ToString())
                {
                    name = context.Project.OtherResourceTypeTitle;
                }

                var item = CreateSummaryItem(context, groupingContext, name, type: resourceType);

                // Every type row carries the parent's collated usage, or the type's default when
                // the parent has no entry.
                item.ConsumedResourceUsage = groupingContext.CollatedResourceUsage.GetValueOrDefault(parent);

                var resourceIdsForType = groupingContext.ResourceResultLookup.Values
                    .Where(r => r.ResourceType == resourceType)
                    .Select(r => r.Id)
                    .ToHashSet();

                // Accumulates only this type's quantities across all matching items and feeds
                // FillInTotals below.
                var resourceUsage = new ResourceUsage();

                groupingContext.CurrentItemIds.ForEach(id =>
                {
                    if (!groupingContext.ItemLookup.TryGetValue(id, out var itemInformation))
                    {
                        return;
                    }

                    var consumption = ConsumedUsageForItem(itemInformation, groupingContext, parent);

                    // An item joins the row if it consumes any resource of this type, but only
                    // that type's quantities are summed. An item consuming two types therefore
                    // appears under both rows, with its quantities split between them.
                    if (consumption.Resources.Any(resourceIdsForType.Contains))
                    {
                        // ContainsKey guards the indexer, so resource ids missing from the lookup
                        // are dropped.
                        var consumedResourceQuantities = consumption.ResourceQuantities
                            .Where(rq => resourceResultsById.ContainsKey(rq.Key) &&
                                         resourceResultsById[rq.Key].ResourceType == resourceType)
                            .ToDictionary(k => k.Key, v => v.Value);

                        foreach (var q in consumedResourceQuantities)
                        {
                            resourceUsage.AddQuantity(
                                resourceResultsById[q.Key],
                                q.Value);
                        }

                        item.CostScheduleItemIds.Add(id);

                        SetUnitQuantities(item, itemInformation, groupingContext);
                    }
                });

                // An empty row is dropped only when an earlier level already filtered by resource
                // type or folder; otherwise it is still added and published.
                if (item.CostScheduleItemIds.None() && FilteredAtPreviousLevel(groupingContext))
                {
                    return;
                }

                if (resourceType != ResourceType.Group)
                {
                    item.Item.FillInTotals(resourceUsage, groupingContext);
                }

                itemsToAdd.Add(item);

                groupingContext.Results[groupingContext.CurrentLevel].Add(item);
            });

            var dtos = GeneratePublishedDtos(itemsToAdd, context, groupingContext);

            context.Items.AddItems(dtos);
        }

        #endregion

        /// <summary>
        /// True when an earlier grouping level set a resource type filter or a resource-type folder
        /// filter.
        /// </summary>
        private bool FilteredAtPreviousLevel(ItemGroupingContext groupingContext)
        {
            return groupingContext.ResourceType.HasValue || groupingContext.ResourceTypeFolderId.HasValue;
        }

        /// <summary>
        /// Returns the types to build rows for. At level 0 this is the full non-group list. At
        /// deeper levels it starts from the types the current items actually consume, and a set
        /// ResourceType filter returns just that type or nothing. Otherwise the consumed types are
        /// intersected with the folder's root type, if resolvable, and with the base resource's
        /// type, if known.
        /// </summary>
        private List<ResourceType> DetermineResourceTypesToAnalyse(ItemGroupingContext groupingContext,
            Guid parent)
        {
            var resourceTypesToAnalyse =
                CommonConstants.NonGroupResourceTypes.ToList();

            if (groupingContext.CurrentLevel == 0)
            {
                return resourceTypesToAnalyse;
            }

            // Items absent from ItemLookup and resource ids absent from ResourceResultLookup
            // contribute no type.
            var potentialResourceTypes = groupingContext.CurrentItemIds
                .SelectMany(itemId =>
                {
                    if (!groupingContext.ItemLookup.TryGetValue(itemId, out var itemInformation))
                    {
                        return Enumerable.Empty<ResourceType>();
                    }

                    return ConsumedUsageForItem(itemInformation, groupingContext, parent)
                        .Resources
                        .Where(rId => groupingContext.ResourceResultLookup.ContainsKey(rId))
                        .Select(rId => groupingContext.ResourceResultLookup[rId].ResourceType)
                        .Distinct()
                        .ToArray();
                })
                .Distinct().ToArray();

            if (groupingContext.ResourceType.HasValue)
            {
                if (potentialResourceTypes.Contains(groupingContext.ResourceType.Value))
                {
                    return new List<ResourceType> { groupingContext.ResourceType.Value };
                }
            }

            // Past these two checks, execution continues only when no ResourceType filter is set.
            if (groupingContext.ResourceType.HasValue)
            {
                if (!potentialResourceTypes.Contains(groupingContext.ResourceType.Value))
                {
                    return new List<ResourceType>();
                }
            }

            var resourceTypeAccordingToCategory = resourceTypesToAnalyse.ToList();

            if (groupingContext.ResourceTypeFolderId.HasValue)
            {
                var rootFolderType =
                    DetermineRootFolderType(groupingContext.ResourceTypeFolderId.Value, groupingContext);
                if (rootFolderType.HasValue)
                {
                    resourceTypeAccordingToCategory = new List<ResourceType> { rootFolderType.Value };
                }
            }

            var baseResourceIsATypeResource = resourceTypesToAnalyse;

            if (groupingContext.BaseResourceId.HasValue)
            {
                if (groupingContext.ResourceResultLookup.ContainsKey(groupingContext.BaseResourceId.Value))
                {
                    baseResourceIsATypeResource =
                        new List<ResourceType>
                        {
                            groupingContext.ResourceResultLookup[groupingContext.BaseResourceId.Value].ResourceType
                        };
                }
            }

            // Worked example: items consume non-group types A and B, the folder root resolves to
            // B, and there is no base resource. The intersection of {A,B}, {B} and the full
            // non-group list is {B}.
            var setsToIntersect = new HashSet<IEnumerable<ResourceType>>
            {
                potentialResourceTypes,
                resourceTypeAccordingToCategory,
                baseResourceIsATypeResource
            };

            // Seeds a HashSet from the first set, then intersects each remaining set into it in
            // turn.
            return setsToIntersect.Skip(1)
                .Aggregate(new HashSet<ResourceType>(setsToIntersect.First()), (h, e) =>
                {
                    h.IntersectWith(e);
                    return h;
                })
                .ToList();
        }

        /// <summary>
        /// Follows ParentId links up to the folder whose ParentId is Guid.Empty, then parses that
        /// root folder's Name as a ResourceType. A missing folder on the path or an unparsable name
        /// yields null, which leaves the category list unchanged. For example, a root folder named
        /// "Other" gives ResourceType.Other.
        /// </summary>
        private ResourceType? DetermineRootFolderType(Guid currentFolderId, ItemGroupingContext groupingContext)
        {
            var currentFolder = groupingContext.ResourceTypeCategoryLookup.GetValueOrDefault(currentFolderId);

            if (currentFolder == null)
            {
                return null;
            }

            if (currentFolder.ParentId != Guid.Empty)
            {
                return DetermineRootFolderType(currentFolder.ParentId, groupingContext);
            }

            if (!System.Enum.TryParse<ResourceType>(currentFolder.Name, out var rootFolderType))
            {
                return null;
            }

            return rootFolderType;
        }
    }
}
