/*
 * Builds the risk-and-opportunity summary row from the context's per-resource figures and the
 * project total. It can also build one detail row per risk or opportunity in the project margin
 * settings. The detail rows keep raw resource amounts, but their totals are weighted by how likely
 * each entry is.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory
{
  public class RiskAndOpportunityItemFactory : IRiskAndOpportunityItemFactory
  {
    public SummaryItemDto Create(AnalysisContext context, int parentId)
    {
      var item = new RiskAndOpportunitiesSummaryItemDto()
      {
        Id = context.GenerateId(),
        ParentId = parentId,
        Labour = context.EstimateCostTypeTotals[ResourceType.Labour].RiskAndOpportunity,
        Material = context.EstimateCostTypeTotals[ResourceType.Material].RiskAndOpportunity,
        Plant = context.EstimateCostTypeTotals[ResourceType.Plant].RiskAndOpportunity,
        Subcontract = context.EstimateCostTypeTotals[ResourceType.Subcontract].RiskAndOpportunity,
        Other = context.EstimateCostTypeTotals[ResourceType.Other].RiskAndOpportunity,
        Total = context.EstimatedCosts.ProjectEstimatedCosts.RiskAndOpportunitiesTotal
      };

      item.SetPercentages(context);

      return item;
    }

    /// <summary>
    /// A null list yields no rows, and an empty list gives an empty result. Otherwise each entry
    /// gets a fresh context id, in list order, and is parented to parentId.
    /// </summary>
    public IEnumerable<SummaryItemDto> GenerateChildren(AnalysisContext context, int parentId)
    {
      var risksAndOpportunities = context.MarginSettings.ProjectMarginSettings.RiskAndOpportunities;

      if (risksAndOpportunities == null) return Enumerable.Empty<SummaryItemDto>();

      var children = new List<SummaryItemDto>();

      foreach (var riskAndOpportunity in risksAndOpportunities)
      {
        SummaryItemDto child = CreateChildItem(context.GenerateId(), parentId, riskAndOpportunity);
        children.Add(child);
      }

      return children;
    }

    private SummaryItemDto CreateChildItem(int id, int parentId, IRiskAndOpportunity riskAndOpportunity)
    {
      // The resource fields hold the unweighted amounts while Total is weighted by likelihood. A
      // row's Total therefore differs from the sum of its fields unless PercentageLikely is 100.
      return new SummaryItemDto(riskAndOpportunity.Comment)
      {
        Id = id,
        ParentId = parentId,
        Labour = riskAndOpportunity.Labour.GetValueOrDefault(),
        Material = riskAndOpportunity.Material.GetValueOrDefault(),
        Plant = riskAndOpportunity.Plant.GetValueOrDefault(),
        Other = riskAndOpportunity.Other.GetValueOrDefault(),
        Subcontract = riskAndOpportunity.Subcontract.GetValueOrDefault(),
        Total = SumChildItem(riskAndOpportunity)
      };
    }

    /// <summary>
    /// Sums the five amounts, with nulls counted as 0, and scales the sum by PercentageLikely/100
    /// using decimal division. For example, Labour 200, Material 100 and the rest null at 25
    /// percent gives 300 × 0.25 = 75. A null percentage gives 0. Values above 100 scale the total
    /// up, as nothing clamps them.
    /// </summary>
    private decimal SumChildItem(IRiskAndOpportunity riskAndOpportunity)
    {
      return (
          riskAndOpportunity.Labour.GetValueOrDefault() +
          riskAndOpportunity.Material.GetValueOrDefault() +
          riskAndOpportunity.Plant.GetValueOrDefault() +
          riskAndOpportunity.Other.GetValueOrDefault() +
          riskAndOpportunity.Subcontract.GetValueOrDefault()
        ) * (riskAndOpportunity.PercentageLikely.GetValueOrDefault() / 100);
    }
  }
}
