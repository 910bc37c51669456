/*
 * Shared helper for the cost row factories. It fetches a project's schedule lookup and folds every
 * entry's resource unit quantities and carbon factor usage into one summary row.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory.ItemGrouping;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.ProjectSummaryAnalysisStrategies.EstimatedCosts.ItemFactory
{
  public abstract class CostItemBaseFactory
  {
    /// <summary>
    /// Results are merged entry by entry, so the row ends up covering every schedule item the given
    /// lookup factory returns for projectId. An empty lookup leaves the row as it was.
    /// </summary>
    protected void PopulateUnitQuantitiesAndFactors(SummaryItemDto summaryItem, Guid projectId, IScheduleLookupFactory lookupFactory)
    {
      var lookup = lookupFactory.Create(projectId);

      foreach (var itemInformation in lookup.Values)
      {
        ICostScheduleItemCalculationResult result = itemInformation.Result;

        summaryItem.UnitQuantities.MergeDecimalLookups(result.CostEstimateResourceUsage.UnitQuantities);
        summaryItem.CarbonFactorUsage.MergeDecimalLookups(result.CarbonFactorUsage);
      }
    }
  }
}
