/*
 * Translates a quotation comparison's calculation result between entity and domain model. Each
 * quoter's result goes through QuotationComparisonQuoterCalculationResultTranslation, and the
 * selected-quoter summary values are copied unchanged.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Translation.QuotationComparisonCalculationResults;

/// <summary>
/// Maps one quotation comparison's result, with the results of its suppliers and the selected
/// supplier's summary, between the entity and the domain model.
/// </summary>
public static class QuotationComparisonCalculationResultTranslation
{
    public static IQuotationComparisonCalculationResultDomainModel ToDomainModel(
        IQuotationComparisonCalculationResult calculationResult)
    {
        // Status comes before the quoter results in this constructor but after them in the
        // entity's. The results are passed as an unmaterialised Select.
        return new QuotationComparisonCalculationResultDomainModel(
            calculationResult.Id,
            calculationResult.Status,
            calculationResult.Results.Select(QuotationComparisonQuoterCalculationResultTranslation.ToDomainModel),
            calculationResult.SelectedQuoterName,
            calculationResult.SelectedQuoterTotal,
            calculationResult.SelectedQuoterStatus,
            calculationResult.SelectedQuoterPercentageDifferent);
    }

    public static IQuotationComparisonCalculationResult ToEntity(
        IQuotationComparisonCalculationResultDomainModel calculationResult)
    {
        // The quoter results are materialised with ToArray before the entity receives them, so the
        // entity is not handed a deferred query over the domain model.
        return new QuotationComparisonCalculationResult(
            calculationResult.Id,
            calculationResult.Results.Select(QuotationComparisonQuoterCalculationResultTranslation.ToEntity).ToArray(),
            calculationResult.Status,
            calculationResult.SelectedQuoterName,
            calculationResult.SelectedQuoterTotal,
            calculationResult.SelectedQuoterStatus,
            calculationResult.SelectedQuoterPercentageDifferent);
    }
}
