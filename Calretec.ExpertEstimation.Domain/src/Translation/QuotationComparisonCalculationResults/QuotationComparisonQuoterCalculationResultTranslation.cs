using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimates;
using Calretec.ExpertEstimation.Domain.Translation.CostEstimateCalculationResults;

namespace Calretec.ExpertEstimation.Domain.Translation.QuotationComparisonCalculationResults;

public static class QuotationComparisonQuoterCalculationResultTranslation
{
    public static IQuotationComparisonQuoterCalculationResultDomainModel ToDomainModel(
        IQuotationComparisonQuoterCalculationResult calculationResult)
    {
        // The quote lines are passed as a deferred Select query, which runs the line translation
        // again each time the result is enumerated, unless the constructor copies it.
        return new QuotationComparisonQuoterCalculationResultDomainModel(
            calculationResult.Id,
            calculationResult.PercentDifference,
            calculationResult.Rank,
            calculationResult.Status,
            calculationResult.QuoteTotal,
            calculationResult.CalculatedTotal,
            calculationResult.CostEstimateCalculationResult.ToDomainModel(),
            calculationResult.QuoteLineCalculationResults.Select(QuotationComparisonQuoteLineCalculationResultTranslation.ToDomainModel));
    }
    
    public static IQuotationComparisonQuoterCalculationResult ToEntity(
        IQuotationComparisonQuoterCalculationResultDomainModel calculationResult)
    {
        // The entity takes QuoteTotal before the percentage difference and takes Status last,
        // unlike the domain model constructor. The domain property PercentageDifference fills the
        // slot read from PercentDifference on the other side.
        return new QuotationComparisonQuoterCalculationResult(
            calculationResult.Id,
            calculationResult.QuoteTotal,
            calculationResult.PercentageDifference,
            calculationResult.Rank,
            calculationResult.CalculatedTotal,
            calculationResult.IndependentCostEstimateCalculationResult.ToEntity(),
            calculationResult.QuoteLineCalculationResults.Select(QuotationComparisonQuoteLineCalculationResultTranslation.ToEntity),
            calculationResult.Status);
    }
}
