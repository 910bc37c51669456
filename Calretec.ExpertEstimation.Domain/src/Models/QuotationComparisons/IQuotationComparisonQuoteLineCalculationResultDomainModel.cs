/*
 * Calculated figures for one quote line. The adjustment rate, allocated percentage, total,
 * independent cost estimate value, rates in resource and base currency, and factored quantity are
 * read-only. The effective factor, rolled-up rate and rolled-up total can be set.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public interface IQuotationComparisonQuoteLineCalculationResultDomainModel : IIdentifiable
    {
        decimal CalculatedAdjustmentRate { get; }
        decimal? CalculatedPercentageAllocated { get; }
        decimal Total { get; }
        decimal IndependentCostEstimateValue { get; }
        decimal CalculatedRateInResourceCurrency { get; }
        decimal CalculatedRateInBaseCurrency { get; }
        decimal? FactoredQuantity { get; }
        decimal EffectiveFactor { get; set; }
        decimal RolledUpRate { get; set; }
        decimal RolledUpTotal { get; set; }
    }
}
