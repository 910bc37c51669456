/*
 * Builds the pre-adjustment summary row from the context's per-resource Preadjustment figures and
 * the project's pre-margin adjustments total. It can also turn each pre-margin adjustment in the
 * project margin settings into its own detail row. Unlike the direct and overhead rows, this one
 * gets no unit quantities, carbon usage or groupings.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory
{
  public class PreadjustmentItemFactory : IPreadjustmentItemFactory
  {
    public SummaryItemDto Create(AnalysisContext context, int parentId)
    {
      var item = new PreAdjustmentsSummaryItemDto()
      {
        Id = context.GenerateId(),
        ParentId = parentId,
        Labour = context.EstimateCostTypeTotals[ResourceType.Labour].Preadjustment,
        Material = context.EstimateCostTypeTotals[ResourceType.Material].Preadjustment,
        Plant = context.EstimateCostTypeTotals[ResourceType.Plant].Preadjustment,
        Subcontract = context.EstimateCostTypeTotals[ResourceType.Subcontract].Preadjustment,
        Other = context.EstimateCostTypeTotals[ResourceType.Other].Preadjustment,
        Total = context.EstimatedCosts.ProjectEstimatedCosts.PremarginAdjustmentsTotal
      };

      item.SetPercentages(context);

      return item;
    }
    
    /// <summary>
    /// A null adjustment list yields no rows, and an empty list gives an empty result. Otherwise
    /// one row is made per adjustment, in list order, each taking a fresh id from the context.
    /// </summary>
    public IEnumerable<SummaryItemDto> GenerateChildren(AnalysisContext context, int parentId)
    {
      var preAdjustments = context.MarginSettings.ProjectMarginSettings.PremarginAdjustments;

      if (preAdjustments == null) return Enumerable.Empty<SummaryItemDto>();

      var children = new List<SummaryItemDto>();

      foreach (var preAdjustment in preAdjustments)
      {
        SummaryItemDto child = CreateChildItem(context.GenerateId(), parentId, preAdjustment);
        children.Add(child);
      }

      return children;
    }

    private SummaryItemDto CreateChildItem(int id, int parentId, IPremarginAdjustment preAdjustment)
    {
      // The adjustment's Comment becomes the row's label. Each null resource amount becomes 0.
      return new SummaryItemDto(preAdjustment.Comment)
      {
        Id = id,
        ParentId = parentId,
        Labour = preAdjustment.Labour.GetValueOrDefault(),
        Material = preAdjustment.Material.GetValueOrDefault(),
        Plant = preAdjustment.Plant.GetValueOrDefault(),
        Other = preAdjustment.Other.GetValueOrDefault(),
        Subcontract = preAdjustment.Subcontract.GetValueOrDefault(),
        Total = SumChildItem(preAdjustment)
      };
    }

    /// <summary>
    /// The total is the plain sum of the five amounts, with nulls counted as 0. For example, Labour
    /// 100, Material null, Plant 50, Other 0 and Subcontract 25 give 175.
    /// </summary>
    private decimal SumChildItem(IPremarginAdjustment preAdjustment)
    {
      return
        preAdjustment.Labour.GetValueOrDefault() +
        preAdjustment.Material.GetValueOrDefault() +
        preAdjustment.Plant.GetValueOrDefault() +
        preAdjustment.Other.GetValueOrDefault() +
        preAdjustment.Subcontract.GetValueOrDefault();
    }
  }
}
