/*
 * Creates the overhead summary row. It draws a new id and copies each resource type's Overhead
 * figure and the project overhead total from the context. It then sets percentages and merges
 * usage from the overhead schedule lookup. Last, it has the overhead grouping factory add grouped
 * rows labelled "Overhead Cost" beneath it.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory
{
  public class OverheadItemFactory : CostItemBaseFactory, IOverheadItemFactory
  {
    private readonly IOverheadItemGroupingFactory _overheadItemGroupingFactory;
    /// <summary>
    /// Typed as the overhead-specific lookup factory, so the base helper merges only overhead
    /// schedule results into this row.
    /// </summary>
    private readonly IOverheadScheduleLookupFactory _lookupFactory;

    public OverheadItemFactory(IOverheadItemGroupingFactory overheadItemGroupingFactory, IOverheadScheduleLookupFactory lookupFactory)
    {
      _overheadItemGroupingFactory = overheadItemGroupingFactory;
      _lookupFactory = lookupFactory;
    }

    public SummaryItemDto Create(AnalysisContext context, int parentId)
    {
      var id = context.GenerateId();

      var overhead = new OverheadCostsSummaryItemDto
      {
        Id = id,
        ParentId = parentId,
        Labour = context.EstimateCostTypeTotals[ResourceType.Labour].Overhead,
        Material = context.EstimateCostTypeTotals[ResourceType.Material].Overhead,
        Plant = context.EstimateCostTypeTotals[ResourceType.Plant].Overhead,
        Subcontract = context.EstimateCostTypeTotals[ResourceType.Subcontract].Overhead,
        Other = context.EstimateCostTypeTotals[ResourceType.Other].Overhead,
        Total = context.EstimatedCosts.ProjectEstimatedCosts.OverheadTotal
      };

      overhead.SetPercentages(context);
      PopulateUnitQuantitiesAndFactors(overhead, context.Project.Id, _lookupFactory);
      // The new row's id is passed as the parent, so grouped overhead rows nest under this row.
      _overheadItemGroupingFactory.Populate(context, id, "Overhead Cost");

      return overhead;
    }
  }
}
