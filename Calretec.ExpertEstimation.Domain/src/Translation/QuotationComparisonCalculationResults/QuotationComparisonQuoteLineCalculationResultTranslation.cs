/*
 * Copies a quote line's calculation result between the entity and the domain model in both
 * directions. Both conversions pass the same eleven values in the same order: Id, the rates in
 * resource and base currency, the adjustment rate, the percentage allocated, the total, the
 * independent cost estimate value, the factored quantity, the effective factor, and the rolled-up
 * rate and total. No value is computed or defaulted, so a round trip returns the values it started
 * with.
 */
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Translation.QuotationComparisonCalculationResults;

public static class QuotationComparisonQuoteLineCalculationResultTranslation
{
    /// <summary>
    /// Entity to domain model; the argument order must match the domain model constructor.
    /// </summary>
    public static IQuotationComparisonQuoteLineCalculationResultDomainModel ToDomainModel(IQuoteLineCalculationResult calculationResult)
    {
        return new QuotationComparisonQuoteLineCalculationResultDomainModel(
            calculationResult.Id,
            calculationResult.CalculatedRateInResourceCurrency, 
            calculationResult.CalculatedRateInBaseCurrency, 
            calculationResult.CalculatedAdjustmentRate, 
            calculationResult.CalculatedPercentageAllocated, 
            calculationResult.Total, 
            calculationResult.IndependentCostEstimateValue, 
            calculationResult.FactoredQuantity, 
            calculationResult.EffectiveFactor,
            calculationResult.RolledUpRate,
            calculationResult.RolledUpTotal);
    }

    /// <summary>
    /// Domain model to entity, with the same argument order as the conversion above.
    /// </summary>
    public static IQuoteLineCalculationResult ToEntity(IQuotationComparisonQuoteLineCalculationResultDomainModel calculationResult)
    {
        return new QuoteLineCalculationResult(
            calculationResult.Id,
            calculationResult.CalculatedRateInResourceCurrency,
            calculationResult.CalculatedRateInBaseCurrency,
            calculationResult.CalculatedAdjustmentRate,
            calculationResult.CalculatedPercentageAllocated,
            calculationResult.Total,
            calculationResult.IndependentCostEstimateValue,
            calculationResult.FactoredQuantity,
            calculationResult.EffectiveFactor,
            calculationResult.RolledUpRate,
            calculationResult.RolledUpTotal);
    }
}
