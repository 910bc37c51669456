/*
 * Extension helpers that move an ItemGroupingContext from one grouping level to the next, and test
 * whether a summary item carries any cost. UpdateForFirstLevel puts every item id in scope, along
 * with the folder tree under the top-level non-group resource-type folders.
 * UpdateForSubsequentLevels copies one parent summary item's scope into the shared context before
 * its strategy runs, so the context holds one parent's scope at a time. InitialiseWith runs first
 * for each level because it resets that level's result set.
 */
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;

internal static class Extensions
{
	public static void UpdateForFirstLevel(this ItemGroupingContext groupingContext, IEnumerable<Guid> ids)
	{
		groupingContext.CurrentItemIds = ids;
		// Enum members become strings so they can be compared with folder names; a root folder
		// qualifies only when its name exactly equals a member name.
		HashSet<string> validTypesToDisplay = CommonConstants.NonGroupResourceTypes.Select((ResourceType t) => t.ToString()).ToHashSet();
		// Root folders are those with an empty ParentId whose name is in that set.
		Guid[] rootFolderIds = (from k in groupingContext.ResourceTypeCategoryLookup
			where k.Value.ParentId == Guid.Empty && validTypesToDisplay.Contains(k.Value.Name)
			select k.Value.Id).ToArray();
		groupingContext.IncludedResourceTypeFolderIds = new List<Guid>(GetBranchResourceFolderIds(rootFolderIds, groupingContext.ResourceTypeCategoryLookup.Values));
	}

	/// <summary>
	/// Walks the tree depth first, so each parent id is followed by all of its descendants. For
	/// example, roots [A], with B a child of A and C a child of B, gives [A, B, C]. The folders
	/// must form a tree, because a ParentId cycle would recurse indefinitely.
	/// </summary>
	public static Guid[] GetBranchResourceFolderIds(Guid[] parentFolderIds, IEnumerable<FolderDto> resourceFolderDtos)
	{
		List<Guid> folderIds = new List<Guid>();
		foreach (Guid folderId in parentFolderIds)
		{
			folderIds.Add(folderId);
			folderIds.AddRange(GetBranchResourceFolderIds((from f in resourceFolderDtos
				where f.ParentId == folderId
				select f.Id).ToArray(), resourceFolderDtos));
		}
		return folderIds.ToArray();
	}

	public static void UpdateForSubsequentLevels(this ItemGroupingContext groupingContext, SummaryItemInfo i)
	{
		groupingContext.SummaryItemId = i.Item.Id;
		// Scope narrows to the cost schedule items that fell under this summary item at the
		// previous level.
		groupingContext.CurrentItemIds = i.CostScheduleItemIds;
		groupingContext.ResourceType = i.ResourceType;
		groupingContext.ResourceTypeFolderId = i.ResourceTypeFolderId;
		groupingContext.IncludedResourceTypeFolderIds = i.IncludedResourceTypeFolderIds;
		groupingContext.BaseResourceId = i.BaseResourceId;
		// Null or empty usage is skipped, so any earlier entry for the same id stays; otherwise
		// the entry is overwritten.
		if (i.ConsumedResourceUsage?.Any() ?? false)
		{
			groupingContext.CollatedResourceUsage[i.Id] = i.ConsumedResourceUsage;
		}
	}

	public static void InitialiseWith(this ItemGroupingContext groupingContext, GroupingCustomisationDto config, int currentlevel)
	{
		groupingContext.CurrentCustomisation = config;
		groupingContext.CurrentLevel = currentlevel;
		// Replaces any set already stored for this level.
		groupingContext.Results[currentlevel] = new HashSet<SummaryItemInfo>();
	}

	/// <summary>
	/// True only when all five component columns pass IsNullOrZero and Total passes IsApproxZero,
	/// which is a separate test from the one used for the components.
	/// </summary>
	public static bool SummaryItemDoesNotHaveValue(this SummaryItemDto item)
	{
		return item.Labour.IsNullOrZero() && item.Material.IsNullOrZero() && item.Plant.IsNullOrZero() && item.Subcontract.IsNullOrZero() && item.Other.IsNullOrZero() && item.Total.IsApproxZero();
	}
}
