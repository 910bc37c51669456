/*
 * Specialises the level-by-level grouping for overhead cost schedules: item lookups come from the
 * overhead schedule lookup factory, and the grouping levels come from the analysis context's
 * overhead customisations. Everything else, including strategy dispatch and zero-value pruning,
 * comes from ItemGroupingBaseFactory.
 */
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;

public class OverheadItemGroupingFactory : ItemGroupingBaseFactory, IOverheadItemGroupingFactory, IItemGroupingFactory
{
	/// <summary>
	/// The overhead lookup factory is passed where the base expects an IScheduleLookupFactory, so
	/// it must implement that interface.
	/// </summary>
	public OverheadItemGroupingFactory(IOverheadScheduleLookupFactory lookupFactory, IGroupingStrategyLookupFactory groupingStrategyLookupFactory, IEnumerable<IGroupingStrategy> groupingStrategies, IResourceResultLookupFactory resourceResultLookupFactory, IResourceTypeCategoryLookupFactory resourceTypeCategoryLookupFactory)
		: base(lookupFactory, groupingStrategyLookupFactory, groupingStrategies, resourceResultLookupFactory, resourceTypeCategoryLookupFactory)
	{
	}

	protected override IDictionary<int, GroupingCustomisationDto> GetCustomisations(AnalysisContext context)
	{
		// Returned as is, so keys must be consecutive levels starting at 0; an empty set builds no
		// levels, although pruning still runs.
		return context.OverheadCostGroupingCustomisations;
	}
}
