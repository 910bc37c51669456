/*
 * Builds the estimated-costs part of the project summary. ConstructItems adds a summary row with
 * SummaryItemId to context.Items, then the rows the injected factory creates under that id.
 * RollUpChildValues runs the base roll-up first and then merges the unit quantities and carbon
 * factor usage of each direct child into the summary row.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts
{
  public class GenerateEstimatedCostValues : GenerateValuesBase, IGenerateProjectSummaryAnalysisValue
  {
    private readonly IEstimatedCostItemsFactory _estimatedCostItemsFactory;

    public GenerateEstimatedCostValues(IEstimatedCostItemsFactory estimatedCostItemsFactory)
    {
      _estimatedCostItemsFactory = estimatedCostItemsFactory;
    }

    public GenerationOrderEnum Order => GenerationOrderEnum.EstimatedCostsSummary;
    
    protected override void ConstructItems(AnalysisContext context)
    {
      var summaryItem = new EstimatedCostsSummaryItemDto
      {
        Id = SummaryItemId
      };

      var items = new List<SummaryItemDto> { summaryItem };
      items.AddRange(_estimatedCostItemsFactory.Create(context, summaryItem.Id));

      context.Items.AddItems(items);
    }
    
    public override void RollUpChildValues(AnalysisContext context)
    {
      base.RollUpChildValues(context);

      // Only rows whose ParentId is the summary id are merged, so detail rows nested one level
      // deeper are left out of this merge. Examples are the risk and pre-adjustment detail lines.
      var children = context.Items.Values.Where(i => i.ParentId == SummaryItemId);
      var item = context.Items[SummaryItemId];

      foreach (var child in children)
      {
        item.UnitQuantities.MergeDecimalLookups(child.UnitQuantities);
        item.CarbonFactorUsage.MergeDecimalLookups(child.CarbonFactorUsage);
      }
    }
  }
}
