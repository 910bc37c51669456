/*
 * Grouping factory for direct costs. It passes its dependencies unchanged to
 * ItemGroupingBaseFactory and supplies the direct-cost grouping customisations.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping.Strategies;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping
{
  public class DirectItemGroupingFactory : ItemGroupingBaseFactory, IDirectItemGroupingFactory 
  {
    public DirectItemGroupingFactory(
      IDirectScheduleLookupFactory lookupFactory,
      IGroupingStrategyLookupFactory groupingStrategyLookupFactory,
      IEnumerable<IGroupingStrategy> groupingStrategies,
      IResourceResultLookupFactory resourceResultLookupFactory, 
      IResourceTypeCategoryLookupFactory resourceTypeCategoryLookupFactory) 
      : base(lookupFactory, groupingStrategyLookupFactory, groupingStrategies, resourceResultLookupFactory, resourceTypeCategoryLookupFactory) { }

    /// <summary>
    /// This override is the only behaviour the class adds to its base. It hands back the context's
    /// direct-cost customisation dictionary, keyed by int, as is.
    /// </summary>
    protected override IDictionary<int, GroupingCustomisationDto> GetCustomisations(AnalysisContext context)
    {
      return context.DirectCostGroupingCustomisations;
    }
  }
}
