/*
 * Builds grouped summary items level by level: each level has one grouping customisation, run by
 * the strategy registered for that customisation's field. Level 0 groups every item in the
 * schedule lookup under an empty parent id. Each later level runs once for every summary item that
 * the previous level left in the shared ItemGroupingContext.Results, narrowing the context to that
 * item's scope first. Subclasses choose which customisations apply. Once all levels are done,
 * grouping items with no value can be pruned from the analysis context.
 */
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;

public abstract class ItemGroupingBaseFactory : IItemGroupingFactory
{
	private readonly IScheduleLookupFactory _lookupFactory;

	private readonly IResourceResultLookupFactory _resourceResultLookupFactory;

	private readonly IResourceTypeCategoryLookupFactory _resourceTypeCategoryLookupFactory;

	private readonly IDictionary<CustomisedGroupingEnum, IGroupingStrategy> _groupingStrategiesLookup;

	/// <summary>
	/// The strategy lookup is built once for each factory instance, so every Populate call shares
	/// the same strategy instances.
	/// </summary>
	protected ItemGroupingBaseFactory(IScheduleLookupFactory lookupFactory, IGroupingStrategyLookupFactory groupingStrategyLookupFactory, IEnumerable<IGroupingStrategy> groupingStrategies, IResourceResultLookupFactory resourceResultLookupFactory, IResourceTypeCategoryLookupFactory resourceTypeCategoryLookupFactory)
	{
		_lookupFactory = lookupFactory;
		_resourceResultLookupFactory = resourceResultLookupFactory;
		_resourceTypeCategoryLookupFactory = resourceTypeCategoryLookupFactory;
		_groupingStrategiesLookup = groupingStrategyLookupFactory.Create(groupingStrategies);
	}

	/// <summary>
	/// Customisation keys must run from 0 to Count-1 with no gaps, because a missing key makes the
	/// indexer throw KeyNotFoundException. All three lookups are rebuilt from the project id on
	/// every call.
	/// </summary>
	public void Populate(AnalysisContext context, int summaryItemId, string scheduleType)
	{
		IDictionary<int, GroupingCustomisationDto> customisations = GetCustomisations(context);
		ItemGroupingContext groupingContext = new ItemGroupingContext(scheduleType, summaryItemId, _lookupFactory.Create(context.Project.Id), _resourceResultLookupFactory.Create(context.Project.Id), _resourceTypeCategoryLookupFactory.Create(context.Project.Id));
		for (int i = 0; i < customisations.Count; i++)
		{
			groupingContext.InitialiseWith(customisations[i], i);
			if (i == 0)
			{
				groupingContext.UpdateForFirstLevel(groupingContext.ItemLookup.Keys);
				ExecuteStrategy(context, groupingContext, Guid.Empty);
				continue;
			}
			HashSet<SummaryItemInfo> results;
			// An empty previous level runs no strategy here, so every deeper level stays empty
			// too.
			bool flag = groupingContext.Results.TryGetValue(i - 1, out results);
			if (flag)
			{
				// Each summary item overwrites the context's scope before its own strategy runs,
				// so the strategies run strictly one after another.
				results.ForEach(delegate(SummaryItemInfo summaryItem)
				{
					groupingContext.UpdateForSubsequentLevels(summaryItem);
					ExecuteStrategy(context, groupingContext, summaryItem.Id);
				});
			}
		}
		PruneBranches(context);
	}

	/// <summary>
	/// Pruning starts from leaf grouping items, meaning those that no other grouping item names as
	/// parent, and climbs upward. For example, if group A has a child group B and B has no value, B
	/// is removed; A is then checked and removed too if it also has no value. Ids reached from
	/// several leaves are de-duplicated before removal. Non-grouping items are never removed here,
	/// and a grouping item whose children are all non-grouping still counts as a leaf.
	/// </summary>
	private void PruneBranches(AnalysisContext context)
	{
		if (context.HideZeroValueSummaryItems)
		{
			List<int> idsToRemove = new List<int>();
			Dictionary<int, SummaryItemDto> groupingSummaryItems = context.Items.Where((KeyValuePair<int, SummaryItemDto> i) => i.Value.IsGroupingSummaryItem).ToDictionary((KeyValuePair<int, SummaryItemDto> k) => k.Key, (KeyValuePair<int, SummaryItemDto> v) => v.Value);
			foreach (SummaryItemDto item in groupingSummaryItems.Values.Where((SummaryItemDto i) => groupingSummaryItems.Values.None((SummaryItemDto si) => si.ParentId == i.Id)).ToArray())
			{
				idsToRemove.AddRange(RemoveZeroValueSummaryItem(item, groupingSummaryItems));
			}
			HashSet<int> distinctIds = idsToRemove.Distinct().ToHashSet();
			context.Items.Remove((KeyValuePair<int, SummaryItemDto> i) => distinctIds.Contains(i.Key));
		}
	}

	/// <summary>
	/// Climbs while each item has no value, and stops at the first ancestor that has a value or at
	/// a parent missing from the dictionary, which holds only grouping items.
	/// </summary>
	private IEnumerable<int> RemoveZeroValueSummaryItem(SummaryItemDto item, Dictionary<int, SummaryItemDto> groupingSummaryItems)
	{
		List<int> idsToRemove = new List<int>();
		if (item.SummaryItemDoesNotHaveValue())
		{
			idsToRemove.Add(item.Id);
			SummaryItemDto parent = ((IDictionary<int, SummaryItemDto>)groupingSummaryItems).GetValueOrDefault(item.ParentId);
			if (parent != null && parent.IsGroupingSummaryItem)
			{
				idsToRemove.AddRange(RemoveZeroValueSummaryItem(parent, groupingSummaryItems));
			}
		}
		return idsToRemove;
	}

	private void ExecuteStrategy(AnalysisContext context, ItemGroupingContext groupingContext, Guid parent)
	{
		// Throws KeyNotFoundException when no strategy is registered for the customisation's
		// field.
		_groupingStrategiesLookup[groupingContext.CurrentCustomisation.Customisation].Execute(context, groupingContext, parent);
	}

	/// <summary>
	/// Keys are level numbers starting at 0.
	/// </summary>
	protected abstract IDictionary<int, GroupingCustomisationDto> GetCustomisations(AnalysisContext context);
}
