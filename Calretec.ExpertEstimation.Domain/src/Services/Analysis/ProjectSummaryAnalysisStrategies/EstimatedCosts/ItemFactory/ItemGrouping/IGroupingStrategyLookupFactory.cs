/*
 * Declares a factory that turns a sequence of IGroupingStrategy instances into a dictionary keyed
 * by CustomisedGroupingEnum, so a grouping strategy can be looked up by enum value.
 */
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
    public interface IGroupingStrategyLookupFactory
    {
        IDictionary<CustomisedGroupingEnum, IGroupingStrategy> Create(IEnumerable<IGroupingStrategy> groupingStrategies);
    }
}
