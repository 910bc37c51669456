/*
 * Gathers the rows that sit under the estimated-costs summary row. Four top-level rows are created
 * in a fixed order and all parented to parentId: direct, overhead, risk and opportunity, and
 * pre-adjustment. Optional detail rows then nest under the risk row and the pre-adjustment row,
 * controlled by two context flags.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory
{
  public class EstimatedCostItemsFactory : IEstimatedCostItemsFactory
  {
    private readonly IDirectCostItemFactory _directCostItemFactory;
    private readonly IOverheadItemFactory _overheadItemFactory;
    private readonly IRiskAndOpportunityItemFactory _riskAndOpportunityItemFactory;
    private readonly IPreadjustmentItemFactory _preadjustmentItemFactory;

    public EstimatedCostItemsFactory(IDirectCostItemFactory directCostItemFactory, IOverheadItemFactory overheadItemFactory, IRiskAndOpportunityItemFactory riskAndOpportunityItemFactory, IPreadjustmentItemFactory preadjustmentItemFactory)
    {
      _directCostItemFactory = directCostItemFactory;
      _overheadItemFactory = overheadItemFactory;
      _riskAndOpportunityItemFactory = riskAndOpportunityItemFactory;
      _preadjustmentItemFactory = preadjustmentItemFactory;
    }
    
    public IReadOnlyCollection<SummaryItemDto> Create(AnalysisContext context, int parentId)
    {
      // Each factory draws ids from the same context, so the order of these calls decides which
      // ids the rows receive.
      var directCost = _directCostItemFactory.Create(context, parentId);
      var overhead = _overheadItemFactory.Create(context, parentId);
      var riskAndOpportunity = _riskAndOpportunityItemFactory.Create(context, parentId);
      var preadjustment = _preadjustmentItemFactory.Create(context, parentId);

      var items = new List<SummaryItemDto> { directCost, overhead, riskAndOpportunity, preadjustment };

      // Detail rows are appended after the four top-level rows and point at the risk or
      // pre-adjustment row. This makes them grandchildren of the summary row, not siblings of the
      // top-level rows.
      if(context.ShowRiskAndOpportunitiesDetails) items.AddRange(_riskAndOpportunityItemFactory.GenerateChildren(context, riskAndOpportunity.Id));
      if(context.ShowPreAdjustmentDetails) items.AddRange(_preadjustmentItemFactory.GenerateChildren(context, preadjustment.Id));

      return items;
    }
  }
}
