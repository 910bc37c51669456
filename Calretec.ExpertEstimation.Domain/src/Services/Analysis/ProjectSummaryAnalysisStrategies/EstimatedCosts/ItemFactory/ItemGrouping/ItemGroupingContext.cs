/*
 * Carries the shared state for one Populate run: the project lookups fixed at construction, the
 * per-level result sets, and the scope of the summary item currently being grouped. The Extensions
 * methods rewrite the scope fields before each strategy runs, and each level's Results set becomes
 * the parent list for the next level.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;

using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

public class ItemGroupingContext
{
	public string ScheduleType { get; private set; }

	/// <summary>
	/// Set at construction, then replaced by UpdateForSubsequentLevels with the parent summary
	/// item's Item.Id.
	/// </summary>
	public int SummaryItemId { get; set; }

	public Dictionary<Guid, ItemInformation> ItemLookup { get; private set; }

	public IDictionary<Guid, IResourceCalculationResult> ResourceResultLookup { get; private set; }

	public Dictionary<Guid, FolderDto> ResourceTypeCategoryLookup { get; private set; }

	/// <summary>
	/// Keyed by level; InitialiseWith replaces a level's set, and the next level iterates that set.
	/// </summary>
	public Dictionary<int, HashSet<SummaryItemInfo>> Results { get; private set; }

	public GroupingCustomisationDto CurrentCustomisation { get; set; }

	public int CurrentLevel { get; set; }

	/// <summary>
	/// At level 0 this holds all ItemLookup keys; at later levels, the current parent summary
	/// item's cost schedule item ids.
	/// </summary>
	public IEnumerable<Guid> CurrentItemIds { get; set; }

	/// <summary>
	/// At level 0 this holds the folders under the top-level non-group resource-type folders. Later
	/// levels assign the parent's list by reference, so the context shares it with that
	/// SummaryItemInfo.
	/// </summary>
	public List<Guid> IncludedResourceTypeFolderIds { get; set; } = new List<Guid>();


	/// <summary>
	/// Null at level 0, and set from the parent summary item at later levels.
	/// </summary>
	public ResourceType? ResourceType { get; set; }

	public Guid? ResourceTypeFolderId { get; set; }

	public Guid? BaseResourceId { get; set; }

	/// <summary>
	/// Keyed by summary item id and never cleared, so entries persist across all levels of one run.
	/// </summary>
	public Dictionary<Guid, Dictionary<Guid, ResourceUsage>> CollatedResourceUsage { get; } = new Dictionary<Guid, Dictionary<Guid, ResourceUsage>>();


	public ItemGroupingContext(string scheduleType, int summaryItemId, Dictionary<Guid, ItemInformation> itemLookup, IDictionary<Guid, IResourceCalculationResult> resourceResultLookup, Dictionary<Guid, FolderDto> resourceTypeCategoryLookup)
	{
		ScheduleType = scheduleType;
		SummaryItemId = summaryItemId;
		ItemLookup = itemLookup;
		ResourceResultLookup = resourceResultLookup;
		ResourceTypeCategoryLookup = resourceTypeCategoryLookup;
		Results = new Dictionary<int, HashSet<SummaryItemInfo>>();
	}
}

/// <summary>
/// Pairs a cost schedule item with its calculation result; these pairs are the values of
/// ItemLookup.
/// </summary>
public class ItemInformation
{
	public ICostScheduleItem Item { get; private set; }

	public ICostScheduleItemCalculationResult Result { get; private set; }

	public ItemInformation(ICostScheduleItem item, ICostScheduleItemCalculationResult result)
	{
		Item = item;
		Result = result;
	}
}
