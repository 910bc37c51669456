/*
 * Creates the direct-costs summary row. It draws a new id and copies the Direct figure of each of
 * the five resource types plus the project's direct total from the context. It then sets
 * percentages and merges usage from the direct schedule lookup. Last, it has the grouping factory
 * add grouped rows beneath the new row.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory
{
  public class DirectCostItemFactory : CostItemBaseFactory, IDirectCostItemFactory
  {
    private readonly IDirectItemGroupingFactory _directItemGroupingFactory;
    /// <summary>
    /// The field has the general lookup type, but the constructor only accepts the direct-specific
    /// factory. Because of this, only direct schedule results reach
    /// PopulateUnitQuantitiesAndFactors.
    /// </summary>
    private readonly IScheduleLookupFactory _lookupFactory;

    public DirectCostItemFactory(IDirectItemGroupingFactory directItemGroupingFactory, IDirectScheduleLookupFactory lookupFactory)
    {
      _directItemGroupingFactory = directItemGroupingFactory;
      _lookupFactory = lookupFactory;
    }

    public SummaryItemDto Create(AnalysisContext context, int parentId)
    {
      var id = context.GenerateId();

      var cost = new DirectCostsSummaryItemDto
      {
        Id = id,
        ParentId = parentId,
        Labour = context.EstimateCostTypeTotals[ResourceType.Labour].Direct,
        Material = context.EstimateCostTypeTotals[ResourceType.Material].Direct,
        Plant = context.EstimateCostTypeTotals[ResourceType.Plant].Direct,
        Subcontract = context.EstimateCostTypeTotals[ResourceType.Subcontract].Direct,
        Other = context.EstimateCostTypeTotals[ResourceType.Other].Direct,
        Total = context.EstimatedCosts.ProjectEstimatedCosts.DirectTotal
      };

      cost.SetPercentages(context);
      PopulateUnitQuantitiesAndFactors(cost, context.Project.Id, _lookupFactory);
      // The grouping gets this row's id, not parentId, so the grouped rows nest under the
      // direct-cost row rather than beside it.
      _directItemGroupingFactory.Populate(context, id, "Direct Cost");

      return cost;
    }
  }
}
