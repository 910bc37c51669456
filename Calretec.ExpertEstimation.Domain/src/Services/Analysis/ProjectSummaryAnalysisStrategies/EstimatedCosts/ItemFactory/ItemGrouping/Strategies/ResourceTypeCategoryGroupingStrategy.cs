/*
 * Builds cost summary items grouped by resource type category folders and adds them to the
 * analysis context. The folder tree is held in ResourceTypeCategoryLookup, where each folder
 * points to its parent by ParentId and a root has Guid.Empty. Execute first picks the folders to
 * summarise by intersecting several folder filters, and makes one summary item per folder, named
 * by its path. It then adds each current item's consumed resource quantities to every folder whose
 * included folder set holds those resources' folders. Summary items that stay empty are dropped
 * before the rest are published.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies;

using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;

using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

using Extensions = Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies
{
    [GroupingStrategy(CustomisedGroupingEnum.ResourceTypeCategory)]
    public class ResourceTypeCategoryGroupingStrategy : GroupingStrategyBase, IGroupingStrategy
    {
        /// <summary>
        /// Runs in three passes: create a summary item per chosen folder, collect per-folder usage
        /// from every current item, then fill in totals and publish the non-empty summaries. Folder
        /// ids come from a HashSet, so the Add calls on folderIdToSummaryItemId cannot meet a
        /// duplicate key.
        /// </summary>
        public void Execute(AnalysisContext context, ItemGroupingContext groupingContext, Guid parent)
        {
            var summaryItemInfos = new List<SummaryItemInfo>();
            var folderIdsToSummarise = DetermineFolderIdsToSummarise(groupingContext, parent);

            var folderIdToSummaryItemId = new Dictionary<Guid, int>();
            var summaryItemInfoBySummaryItemId = new Dictionary<int, SummaryItemInfo>();
            // The included folder set of each folder is computed once here because the item loop
            // below reads it again for every item and folder pair.
            var includedFolderIdsByFolderId =
                folderIdsToSummarise.ToDictionary(i => i, i => GetIncludedFolderIdsForSummarisedFolder(i, folderIdsToSummarise, groupingContext));
            foreach (var id in folderIdsToSummarise)
            {
                var allBranchNames = GetBranchFolderNames(groupingContext.ResourceTypeCategoryLookup, id).ToArray();
                // Ancestor names come first, so folder "B" under root "A" is shown as "A\B".
                var displayName = string.Join(@"\", allBranchNames);

                // A path under the Other folder takes the project's own title for Other. For
                // example, "Other\Tools" with the title "Misc" becomes "Misc\Tools". Because
                // StartsWith matched, IndexOf finds the match at position zero.
                if (displayName.StartsWith(ResourceType.Other.ToString()))
                {
                    if (context.Project.OtherResourceTypeTitle != ResourceType.Other.ToString())
                    {
                        var stringMatch = ResourceType.Other.ToString();
                        var index = displayName.IndexOf(stringMatch);
                        var restOfString = displayName.Substring(index + stringMatch.Length);
                        displayName = $"{context.Project.OtherResourceTypeTitle}{restOfString}";
                    }
                }

                var groupSummary = CreateSummaryItem(context, groupingContext, displayName, null, null, id, null, includedFolderIdsByFolderId[id].ToList(), false);
                // Every group summary gets the same collated usage, the one stored for the parent.
                groupSummary.ConsumedResourceUsage = groupingContext.CollatedResourceUsage.GetValueOrDefault(parent);
                summaryItemInfoBySummaryItemId.Add(groupSummary.Item.Id, groupSummary);
                folderIdToSummaryItemId.Add(id, groupSummary.Item.Id);
            }

            var itemIdToSummaryUsageAccumulator = new Dictionary<int, ResourceUsage>();
            
            foreach (var currentItemId in groupingContext.CurrentItemIds)
            {
                if (!groupingContext.ItemLookup.TryGetValue(currentItemId, out var item))
                {
                    continue;
                }

                foreach (var folderIdToSummaryItemIdPair in folderIdToSummaryItemId)
                {
                    var folderId = folderIdToSummaryItemIdPair.Key;
                    // These are the resources, keyed by Id, whose folder lies in this summary
                    // folder's included set. Only they count toward this folder.
                    var folderResourceResults = groupingContext.ResourceResultLookup.Values
                        .Where(r => includedFolderIdsByFolderId[folderId].Contains(r.FolderId))
                        .ToDictionary(k => k.Id);
                    var itemResourceUsage = ConsumedUsageForItem(item, groupingContext, parent);
                    var folderResourceUsage = itemResourceUsage.ResourceQuantities;
                    // An item that consumes no resources adds nothing to any folder, so it is
                    // skipped.
                    if (folderResourceUsage.None())
                    {
                        continue;
                    }

                    if (!summaryItemInfoBySummaryItemId.ContainsKey(folderIdToSummaryItemIdPair.Value))
                    {
                        continue;
                    }

                    var folderCostSummaryInfo = summaryItemInfoBySummaryItemId[folderIdToSummaryItemIdPair.Value];
                    // This filter is lazy and runs twice, once for the None check and once in the
                    // loop. Both runs see the same usage.
                    var applicableResources = folderResourceUsage.Where(k => folderResourceResults.ContainsKey(k.Key));

                    if (applicableResources.None())
                    {
                        continue;
                    }

                    // Builds this item's share for the folder. Quantities are kept per resource
                    // and also summed per unit. For example, R1 with 2 "m", R2 with 3 "m" and R3
                    // with 1 and a blank unit give ResourceQuantities {R1:2, R2:3, R3:1} and
                    // UnitQuantities {"m":5}. A resource with a blank unit counts only in
                    // ResourceQuantities.
                    var usageAcummulator = new ResourceUsage();
                    foreach (var res in applicableResources)
                    {
                        usageAcummulator.ResourceQuantities.Add(res.Key, res.Value);
                        var folderResourceUnit = folderResourceResults[res.Key].Unit;
                        if (!folderResourceUnit.IsNullOrWhiteSpace())
                        {
                            if (usageAcummulator.UnitQuantities.ContainsKey(folderResourceUnit))
                            {
                                usageAcummulator.UnitQuantities[folderResourceUnit] += res.Value;
                            }
                            else
                            {
                                usageAcummulator.UnitQuantities[folderResourceUnit] = res.Value;
                            }
                        }
                    }

                    // The first item that touches a summary stores its accumulator. Later items
                    // are added into it through AddQuantities, so the summary ends up holding the
                    // total across all items.
                    if (itemIdToSummaryUsageAccumulator.ContainsKey(folderCostSummaryInfo.Item.Id))
                    {
                        itemIdToSummaryUsageAccumulator[folderCostSummaryInfo.Item.Id].AddQuantities(new[] { usageAcummulator });
                    }
                    else
                    {
                        itemIdToSummaryUsageAccumulator.Add(folderCostSummaryInfo.Item.Id, usageAcummulator);
                    }

                    // The item is linked to this summary only when at least one of its resources
                    // falls in the folder.
                    folderCostSummaryInfo.CostScheduleItemIds.Add(currentItemId);
                    SetUnitQuantities(folderCostSummaryInfo, item, groupingContext);
                }
            }

            // Only summaries that received usage get totals filled in. A summary that is still
            // empty after that is left out of the published items.
            foreach (var keyValuePair in summaryItemInfoBySummaryItemId)
            {
                var summaryInfo = keyValuePair.Value;
                if (itemIdToSummaryUsageAccumulator.ContainsKey(summaryInfo.Item.Id))
                {
                    summaryInfo.Item.FillInTotals(itemIdToSummaryUsageAccumulator[summaryInfo.Item.Id], groupingContext);
                }

                if (summaryInfo.Item.IsEmpty())
                {
                    continue;
                }

                summaryItemInfos.Add(summaryInfo);
            }

            var infos = GeneratePublishedDtos(summaryItemInfos, context, groupingContext);
            context.Items.AddItems(infos);
        }

        /// <summary>
        /// Returns the folder followed by its descendants, depth first. With a level limit, folders
        /// deeper than the limit are cut off. For example, with limit 1 and a root at level 0, the
        /// result is the root and its children, and grandchildren are not visited. A start folder
        /// already past the limit yields nothing. If the level is unknown (null), the comparisons
        /// are false and no limit applies.
        /// </summary>
        private IEnumerable<Guid> GetBranchFolders(Guid folderId, IDictionary<Guid, FolderDto> folderLookups, int? limitToLevel = null)
        {
            var currentFolderLevel = GetFolderLevel(folderId, folderLookups);
            if (limitToLevel.HasValue && currentFolderLevel > limitToLevel)
            {
                return new Guid[] { };
            }

            var folders = new List<Guid> { folderId };
            if (limitToLevel.HasValue && currentFolderLevel >= limitToLevel)
            {
                return folders;
            }

            var childFolders = GetChildFoldersForFolderId(folderId, folderLookups.Values);
            foreach (var childFolder in childFolders)
            {
                folders.AddRange(GetBranchFolders(childFolder, folderLookups, limitToLevel));
            }

            return folders;
        }

        /// <summary>
        /// Collects the distinct folders of resources the current items consume. Resources missing
        /// from ResourceResultLookup are ignored. When a level limit is set, each new folder's
        /// ancestors are also added.
        /// </summary>
        private IList<Guid> GetResourceFoldersUsedByContextItems(ItemGroupingContext groupingContext, Guid parent)
        {
            var folders = new List<Guid>();
            foreach (var currentItemId in groupingContext.CurrentItemIds)
            {
                if (!groupingContext.ItemLookup.TryGetValue(currentItemId, out var item))
                {
                    continue;
                }

                var resourceUsage = ConsumedUsageForItem(item, groupingContext, parent);
                var resources = resourceUsage.Resources;
                foreach (var resourceId in resources)
                {
                    if (!groupingContext.ResourceResultLookup.ContainsKey(resourceId))
                    {
                        continue;
                    }

                    var folderId = groupingContext.ResourceResultLookup[resourceId].FolderId;
                    if (folders.Contains(folderId))
                    {
                        continue;
                    }

                    folders.Add(folderId);

                    if (!(groupingContext.CurrentCustomisation.LimitDisplayedCategoryLevelsCount.HasValue))
                    {
                        continue;
                    }

                    var parentIds = GetParentIds(folderId, groupingContext.ResourceTypeCategoryLookup);
                    // The context level is 0 when there is no context folder, so in that case all
                    // ancestors are kept. If the context folder's level is unknown (null), the
                    // comparison below is false and no ancestors are added. Ancestors may be added
                    // more than once, which does not matter because the result is later
                    // intersected into a set.
                    var contextLevel = groupingContext.ResourceTypeFolderId != null ? GetFolderLevel(groupingContext.ResourceTypeFolderId.Value, groupingContext.ResourceTypeCategoryLookup) : 0;

                    folders.AddRange(parentIds.Where(pid => GetFolderLevel(pid, groupingContext.ResourceTypeCategoryLookup) >= contextLevel));
                }
            }

            return folders;
        }

        /// <summary>
        /// Returns ancestors nearest first, without the folder itself. For example, C under B under
        /// A gives [B, A]. The walk stops at a root, or at a parent id that is not in the lookup;
        /// such a parent is still included, but nothing above it is.
        /// </summary>
        private IEnumerable<Guid> GetParentIds(Guid folderId, Dictionary<Guid, FolderDto> foldersById)
        {
            var parentFolderIds = new List<Guid>();
            if (!foldersById.ContainsKey(folderId))
            {
                return parentFolderIds.ToArray();
            }

            if (foldersById[folderId].ParentId == Guid.Empty)
            {
                return parentFolderIds;
            }

            parentFolderIds.Add(foldersById[folderId].ParentId);
            parentFolderIds.AddRange(GetParentIds(foldersById[folderId].ParentId, foldersById));
            return parentFolderIds.ToArray();
        }

        /// <summary>
        /// Starts from root folders whose names match the non-group resource types. It builds a
        /// candidate list from the context folder and the level limit, with four cases for whether
        /// each is set. The result is the intersection of three sets: the folders the items use,
        /// the resource type branch (or the candidates), and the base resource's folder (or the
        /// candidates).
        /// </summary>
        private HashSet<Guid> DetermineFolderIdsToSummarise(ItemGroupingContext groupingContext, Guid parent)
        {
            var validTypesToDisplay = CommonConstants.NonGroupResourceTypes
                .Select(t => t.ToString()).ToHashSet();

            var baseFolderIds = groupingContext.ResourceTypeCategoryLookup
                .Where(k => k.Value.ParentId == Guid.Empty && validTypesToDisplay.Contains(k.Value.Name))
                .Select(k => k.Value.Id)
                .ToArray();

            GetBranchFolderIds(baseFolderIds, groupingContext.ResourceTypeCategoryLookup.Values);

            var resourceTypeFolderId = groupingContext.ResourceTypeFolderId;
            var displayedLevelLimit = groupingContext.CurrentCustomisation.LimitDisplayedCategoryLevelsCount;
            var folderIds = new List<Guid>();

            // Neither a context folder nor a limit is set: every base branch is taken in full.
            if (!resourceTypeFolderId.HasValue && !displayedLevelLimit.HasValue)
            {
                folderIds = baseFolderIds.SelectMany(id => GetBranchFolders(id, groupingContext.ResourceTypeCategoryLookup)).ToList();
            }

            if (!resourceTypeFolderId.HasValue && displayedLevelLimit.HasValue)
            {
                folderIds = baseFolderIds.SelectMany(id => GetBranchFolders(id, groupingContext.ResourceTypeCategoryLookup, displayedLevelLimit.Value)).ToList();
            }

            // Only a context folder is set: its ancestors, itself and its whole subtree. The
            // folder appears twice because GetBranchFolders includes its start folder, and the
            // final set removes the repeat.
            if (resourceTypeFolderId.HasValue && !displayedLevelLimit.HasValue)
            {
                var folderLevel = GetFolderLevel(resourceTypeFolderId, groupingContext.ResourceTypeCategoryLookup);
                var parents = GetParentIds(resourceTypeFolderId.Value, groupingContext.ResourceTypeCategoryLookup);
                var children = GetBranchFolders(resourceTypeFolderId.Value, groupingContext.ResourceTypeCategoryLookup);
                folderIds = new List<Guid>();

                folderIds.AddRange(parents);
                folderIds.Add(resourceTypeFolderId.Value);
                folderIds.AddRange(children);
            }

            // Both are set. With limit 1, a target at level 2 keeps only its ancestors at levels 1
            // and 0. A target at level 1 keeps its ancestors and itself. A target at level 0 adds
            // itself and its subtree down to level 1. If the target's level is unknown (null), all
            // three comparisons are false and ids stays empty.
            if (resourceTypeFolderId.HasValue && displayedLevelLimit.HasValue)
            {
                var targetResourceTypeLevel = GetFolderLevel(resourceTypeFolderId, groupingContext.ResourceTypeCategoryLookup);
                var parents = GetParentIds(resourceTypeFolderId.Value, groupingContext.ResourceTypeCategoryLookup);
                var ids = new List<Guid>();

                if (targetResourceTypeLevel > displayedLevelLimit.Value)
                {
                    var parentsToKeep = parents
                        .Where(id => GetFolderLevel(id, groupingContext.ResourceTypeCategoryLookup) <= displayedLevelLimit.Value)
                        .ToArray();
                    ids.AddRange(parentsToKeep.ToList());
                }

                if (targetResourceTypeLevel == displayedLevelLimit.Value)
                {
                    ids.AddRange(parents);
                    ids.Add(resourceTypeFolderId.Value);
                }

                if (targetResourceTypeLevel < displayedLevelLimit.Value)
                {
                    ids.AddRange(parents);
                    ids.Add(resourceTypeFolderId.Value);
                    var result = GetBranchFolders(resourceTypeFolderId.Value, groupingContext.ResourceTypeCategoryLookup, displayedLevelLimit.Value);
                    ids.AddRange(result);
                }

                folderIds = ids;
            }

            // Falls back to the candidate list when the context has no resource type or no folder
            // has that type's name.
            var displayedResourceFolderIds = GetSpecificResourceTypeFolderIds(groupingContext, displayedLevelLimit) ?? folderIds;
            
            var scheduleResourceFolderId = GetSpecificResourceFolderId(groupingContext, displayedLevelLimit);
            var itemUsedFolderIds = GetResourceFoldersUsedByContextItems(groupingContext, parent);
            var scheduleItemFolderIds = GetSpecificScheduleItemFolderIds(groupingContext, itemUsedFolderIds, displayedLevelLimit);

            // The HashSet compares these lists by reference. When two entries are the same
            // folderIds list they collapse into one, which does not change the intersection.
            var filterIntersectionSets = new HashSet<IEnumerable<Guid>>()
            {
                scheduleItemFolderIds,
                displayedResourceFolderIds,
                (scheduleResourceFolderId == null ? folderIds : new List<Guid>(new[] { scheduleResourceFolderId.Value })),
            };

            // Copies the first set and intersects it with the rest in turn. For example, {A,B,C},
            // {B,C,D} and {C} give {C}. The order does not affect the result.
            return filterIntersectionSets.Skip(1)
                .Aggregate(new HashSet<Guid>(filterIntersectionSets.First()), (h, e) =>
                {
                    h.IntersectWith(e);
                    return h;
                })
            .ToHashSet();
        }

        /// <summary>
        /// With a limit, each used folder is replaced by its nearest ancestor within the limit, and
        /// repeats are kept out. This lets item folders deeper than the limit still match a
        /// displayed folder.
        /// </summary>
        private IEnumerable<Guid> GetSpecificScheduleItemFolderIds(ItemGroupingContext groupingContext, IList<Guid> itemUsedFolderIds, int? displayedLevelLimit)
        {
            if (!displayedLevelLimit.HasValue)
            {
                return itemUsedFolderIds;
            }

            var result = new List<Guid>();
            foreach (var itemFolderId in itemUsedFolderIds)
            {
                var displayedReferableId = GetNearestDisplayedParentId(groupingContext, itemFolderId, displayedLevelLimit);
                if (!result.Contains(displayedReferableId))
                {
                    result.Add(displayedReferableId);
                }
            }

            return result;
        }

        /// <summary>
        /// Walks up parent links until it reaches a folder whose level is within the limit. For
        /// example, with limit 1, a folder at level 3 resolves to its ancestor at level 1. The
        /// indexer requires every folder on the walk to be in the lookup.
        /// </summary>
        private Guid GetNearestDisplayedParentId(ItemGroupingContext groupingContext, Guid currentFolderId, int? displayedLevelLimit)
        {
            var currentFolder = groupingContext.ResourceTypeCategoryLookup[currentFolderId];
            var currentFolderLevel = GetFolderLevel(currentFolderId, groupingContext.ResourceTypeCategoryLookup);

            if (currentFolderLevel <= displayedLevelLimit)
            {
                return currentFolder.Id;
            }

            return GetNearestDisplayedParentId(groupingContext, currentFolder.ParentId, displayedLevelLimit);
        }

        /// <summary>
        /// Returns null when there is no base resource or it is not in ResourceResultLookup. A null
        /// result leaves the candidate list in that filter's place.
        /// </summary>
        private Guid? GetSpecificResourceFolderId(ItemGroupingContext groupingContext, int? displayedLevelLimit)
        {
            if (!groupingContext.BaseResourceId.HasValue)
            {
                return null;
            }

            var baseResourceId = groupingContext.BaseResourceId.Value;
            if (!groupingContext.ResourceResultLookup.ContainsKey(baseResourceId))
            {
                return null;
            }

            return groupingContext.ResourceResultLookup[baseResourceId].FolderId;
        }

        /// <summary>
        /// Searches all folders, not only roots, and takes the first whose name equals the context
        /// resource type's name. Returns that folder's branch, cut by the limit.
        /// </summary>
        private IEnumerable<Guid> GetSpecificResourceTypeFolderIds(ItemGroupingContext groupingContext, int? displayedLevelLimit)
        {
            var contextResourceType = groupingContext.ResourceType;
            if (!contextResourceType.HasValue)
            {
                return null;
            }

            var resourceTypeFolder = groupingContext.ResourceTypeCategoryLookup.Values
                .FirstOrDefault(f => f.Name == contextResourceType.Value.ToString());

            if (resourceTypeFolder != null)
            {
                return GetBranchFolderIds(groupingContext, resourceTypeFolder.Id, displayedLevelLimit);
            }

            return null;
        }

        /// <summary>
        /// Counts parent hops up to a root, which is level 0. For example, C under B under root A
        /// has level 2. Returns null if the id is null or any folder on the way up is missing from
        /// the lookup.
        /// </summary>
        private static int? GetFolderLevel(Guid? folderId, IDictionary<Guid, FolderDto> folderLookups)
        {
            if (!folderId.HasValue)
            {
                return null;
            }

            if (!folderLookups.ContainsKey(folderId.Value))
            {
                return null;
            }

            var folder = folderLookups[folderId.Value];

            if (folder.ParentId == Guid.Empty)
            {
                return 0;
            }

            var parentLevel = GetFolderLevel(folder.ParentId, folderLookups);
            if (!parentLevel.HasValue)
            {
                return null;
            }

            return 1 + parentLevel.Value;
        }

        /// <summary>
        /// Here levelCount is the depth below the start folder, not the folder's absolute level.
        /// With limit 1 the result is the start folder and its direct children. Child folders are
        /// looked up before the limit check, even when they will not be used.
        /// </summary>
        private IEnumerable<Guid> GetBranchFolderIds(ItemGroupingContext context, Guid parentId, int? displayedLevelLimit, int levelCount = 0)
        {
            var ids = new List<Guid> { parentId };
            var childFolders = GetChildFoldersForFolderId(parentId, context.ResourceTypeCategoryLookup.Values.ToArray());
            if (displayedLevelLimit.HasValue && displayedLevelLimit <= levelCount)
            {
                return ids.ToArray();
            }

            foreach (var childFolderId in childFolders)
            {
                ids.AddRange(GetBranchFolderIds(context, childFolderId, displayedLevelLimit, levelCount + 1));
            }

            return ids.ToArray();
        }

        /// <summary>
        /// Flattens each given folder and all of its descendants, with no level limit. Children are
        /// found by scanning every folder for a matching ParentId.
        /// </summary>
        private IEnumerable<Guid> GetBranchFolderIds(Guid[] parentFolderIds, IEnumerable<FolderDto> reourceFolderDtos)
        {
            var result = new List<Guid>();
            foreach (var folderId in parentFolderIds)
            {
                result.Add(folderId);
                var childFolderIds = reourceFolderDtos.Where(f => f.ParentId == folderId).Select(f => f.Id).ToArray();
                result.AddRange(GetBranchFolderIds(childFolderIds, reourceFolderDtos));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Recurses to the parent before adding this folder's name, so names come out root first.
        /// For example, A, then B, then C gives [A, B, C]. The recursion ends at the first id not
        /// found in the lookup.
        /// </summary>
        private IEnumerable<string> GetBranchFolderNames(Dictionary<Guid, FolderDto> folderById, Guid folderId)
        {
            var allFolderNames = new List<string>();
            if (!folderById.ContainsKey(folderId))
            {
                return allFolderNames;
            }

            var folder = folderById[folderId];
            allFolderNames.AddRange(GetBranchFolderNames(folderById, folder.ParentId));
            allFolderNames.Add(folder.Name);
            return allFolderNames;
        }
    }
}
