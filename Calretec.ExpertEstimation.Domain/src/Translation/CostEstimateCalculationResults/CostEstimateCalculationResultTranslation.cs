/*
 * Each line result is mapped through CostEstimateLineCalculationResultTranslation, whose methods
 * are passed to Select as method groups.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Models.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Translation.CostEstimateCalculationResults;

/// <summary>
/// Maps a cost estimate's calculation result, with its line results, between the stored entity
/// and the domain model, in both directions.
/// </summary>
public static class CostEstimateCalculationResultTranslation
{
    /// <summary>
    /// Because of the ?. operator, a null LineResults passes through as null rather than becoming
    /// an empty array; otherwise the lines are materialised with ToArray.
    /// </summary>
    public static ICostEstimateCalculationResultDomainModel ToDomainModel(this ICostEstimateCalculationResult calculationResult) =>
        new CostEstimateCalculationResultDomainModel(
            calculationResult.ResourceUsage,
            calculationResult.MatrixItemUsage,
            calculationResult.Total,
            calculationResult.TotalExcludingResourcesWithSellRates,
            calculationResult.LineResults?.Select(CostEstimateLineCalculationResultTranslation.ToDomainModel).ToArray());

    /// <summary>
    /// LineResults is read without a null check, so the domain model must hold a list. The entity
    /// constructor takes the line results before the two totals, an order that differs from the
    /// domain model's.
    /// </summary>
    public static ICostEstimateCalculationResult ToEntity(this ICostEstimateCalculationResultDomainModel calculationResult) =>
        new CostEstimateCalculationResult(
            calculationResult.ResourceUsage,
            calculationResult.MatrixItemUsage,
            calculationResult.LineResults.Select(CostEstimateLineCalculationResultTranslation.ToEntity).ToArray(),
            calculationResult.Total,
            calculationResult.TotalExcludingResourcesWithSellRates);
}
