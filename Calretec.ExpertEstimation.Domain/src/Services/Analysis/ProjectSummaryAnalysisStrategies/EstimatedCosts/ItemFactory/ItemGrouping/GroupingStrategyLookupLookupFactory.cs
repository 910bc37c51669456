/*
 * Builds the map from grouping field to strategy instance that ItemGroupingBaseFactory uses to
 * dispatch each level, keyed by the Field of the GroupingStrategyAttribute on each strategy's
 * concrete class.
 */
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;

public class GroupingStrategyLookupLookupFactory : IGroupingStrategyLookupFactory
{
	public IDictionary<CustomisedGroupingEnum, IGroupingStrategy> Create(IEnumerable<IGroupingStrategy> groupingStrategies)
	{
		// A strategy without the attribute makes GetCustomAttribute return null, so this throws;
		// two strategies with the same Field make ToDictionary throw ArgumentException.
		return groupingStrategies.ToDictionary((IGroupingStrategy i) => i.GetType().GetCustomAttribute<GroupingStrategyAttribute>().Field);
	}
}
