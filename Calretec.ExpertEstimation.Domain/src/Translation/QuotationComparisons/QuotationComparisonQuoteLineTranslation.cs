/*
 * Translates one quoter's quote line among five shapes: entity, domain model, re-insert model,
 * calculation model and DTO. The entity, domain and re-insert forms pass the same thirteen values
 * in the same order. The calculation model gets only nine of them. The DTO merges the line's own
 * values with its optional calculation result. QuotationComparisonQuoterTranslation calls these
 * methods per line through method groups.
 */
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.QuoteDetails;
using Calretec.ExpertEstimation.Domain.Models.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Quotations;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.QuotationComparison;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Translation.QuotationComparisons;

/// <summary>
/// Maps a quoter's quote line between the stored entity, the domain model, the calculation model,
/// the re-insert model and the DTO sent to clients.
/// </summary>
public static class QuotationComparisonQuoteLineTranslation
{
    /// <summary>
    /// Used by QuotationComparisonQuoterTranslation to load a stored quoter's lines.
    /// </summary>
    public static IQuotationComparisonQuoteLineDomainModel ToDomainModel(IQuoteLine quoteLine) =>
        new QuotationComparisonQuoteLineDomainModel(
            quoteLine.Id,
            quoteLine.QuotationResourceId,
            quoteLine.QuotersRate,
            quoteLine.CurrencyCode,
            quoteLine.Factor,
            quoteLine.TaxImpost,
            quoteLine.Comments,
            quoteLine.PercentageAllocated,
            quoteLine.QuoterId,
            quoteLine.QuantityFactor,
            quoteLine.OriginalRateAdjustment,
            quoteLine.OriginalSupplier,
            quoteLine.OriginalResourceState);

    public static IQuoteLine ToEntity(IQuotationComparisonQuoteLineDomainModel quoteLine) =>
        new QuoteLine(
            quoteLine.Id,
            quoteLine.QuotationResourceId,
            quoteLine.QuotersRate,
            quoteLine.CurrencyCode,
            quoteLine.Factor,
            quoteLine.TaxImpost,
            quoteLine.Comments,
            quoteLine.PercentageAllocated,
            quoteLine.QuoterId,
            quoteLine.QuantityFactor,
            quoteLine.OriginalRateAdjustment,
            quoteLine.OriginalSupplier,
            quoteLine.OriginalResourceState);

    /// <summary>
    /// Reads the domain model directly, so no entity step comes first, unlike the question define
    /// re-insert path.
    /// </summary>
    public static QuotationComparisonQuoteLineReinsertModel ToReinsertModel(IQuotationComparisonQuoteLineDomainModel quoteLine) =>
        new QuotationComparisonQuoteLineReinsertModel(
            quoteLine.Id,
            quoteLine.QuotationResourceId,
            quoteLine.QuotersRate,
            quoteLine.CurrencyCode,
            quoteLine.Factor,
            quoteLine.TaxImpost,
            quoteLine.Comments,
            quoteLine.PercentageAllocated,
            quoteLine.QuoterId,
            quoteLine.QuantityFactor,
            quoteLine.OriginalRateAdjustment,
            quoteLine.OriginalSupplier,
            quoteLine.OriginalResourceState);

    /// <summary>
    /// The reverse of ToReinsertModel. The id is taken from the re-insert model, so a restored line
    /// keeps the id it was saved with.
    /// </summary>
    public static IQuotationComparisonQuoteLineDomainModel ToDomainModel(QuotationComparisonQuoteLineReinsertModel quoteLine) =>
        new QuotationComparisonQuoteLineDomainModel(
            quoteLine.Id,
            quoteLine.QuotationResourceId,
            quoteLine.QuotersRate,
            quoteLine.CurrencyCode,
            quoteLine.Factor,
            quoteLine.TaxImpost,
            quoteLine.Comments,
            quoteLine.PercentageAllocated,
            quoteLine.QuoterId,
            quoteLine.QuantityFactor,
            quoteLine.OriginalRateAdjustment,
            quoteLine.OriginalSupplier,
            quoteLine.OriginalResourceState);

    /// <summary>
    /// Comments and the three Original values are left out. PercentageAllocated moves ahead of
    /// CurrencyCode to match this constructor's order.
    /// </summary>
    public static QuotationComparisonQuoteLineCalculationModel ToCalculationModel(IQuotationComparisonQuoteLineDomainModel quoteLine) =>
        new QuotationComparisonQuoteLineCalculationModel(
            quoteLine.Id,
            quoteLine.QuotationResourceId,
            quoteLine.QuotersRate,
            quoteLine.Factor,
            quoteLine.TaxImpost,
            quoteLine.PercentageAllocated,
            quoteLine.CurrencyCode,
            quoteLine.QuoterId,
            quoteLine.QuantityFactor);

    /// <summary>
    /// Without a calculation result (a new or not yet calculated line) the calculated values are
    /// zero and the allocated percentage is the line's own.
    /// </summary>
    public static QuoteLineDto ToDto(
        IQuotationComparisonQuoteLineDomainModel quoteLine,
        IQuotationComparisonQuoteLineCalculationResultDomainModel lineResult = null) =>
        new QuoteLineDto(
            quoteLine.Id,
            quoteLine.QuotationResourceId,
            quoteLine.Comments,
            quoteLine.QuotersRate,
            quoteLine.Factor,
            quoteLine.TaxImpost,
            lineResult?.CalculatedRateInBaseCurrency ?? decimal.Zero,
            lineResult?.Total ?? decimal.Zero,
            lineResult?.CalculatedPercentageAllocated ?? quoteLine.PercentageAllocated,
            lineResult?.CalculatedAdjustmentRate ?? decimal.Zero,
            lineResult?.IndependentCostEstimateValue ?? decimal.Zero,
            quoteLine.CurrencyCode,
            quoteLine.QuoterId,
            quoteLine.QuantityFactor,
            lineResult?.FactoredQuantity,
            lineResult?.EffectiveFactor ?? decimal.Zero,
            lineResult?.RolledUpRate ?? decimal.Zero,
            lineResult?.RolledUpTotal ?? decimal.Zero,
            quoteLine.OriginalRateAdjustment,
            quoteLine.OriginalSupplier,
            quoteLine.OriginalResourceState);

    /// <summary>
    /// Maps a line's calculation result on its own, including CalculatedRateInResourceCurrency,
    /// which the two-argument ToDto does not carry. In that overload a missing result gives zero
    /// for each calculated value and the line's own PercentageAllocated. FactoredQuantity has no
    /// fallback there and stays null. For example, a line allocated 40 with no result shows 40
    /// allocated and a total of 0. This single-parameter overload is the one that binds when
    /// QuotationComparisonQuoterTranslation selects ToDto as a method group over line results.
    /// </summary>
    public static QuotationComparisonQuoteLineResultDto ToDto(IQuotationComparisonQuoteLineCalculationResultDomainModel lineResult) =>
        new QuotationComparisonQuoteLineResultDto(
            lineResult.Id,
            lineResult.Total,
            lineResult.CalculatedAdjustmentRate,
            lineResult.CalculatedPercentageAllocated,
            lineResult.CalculatedRateInBaseCurrency,
            lineResult.CalculatedRateInResourceCurrency,
            lineResult.FactoredQuantity,
            lineResult.IndependentCostEstimateValue,
            lineResult.EffectiveFactor,
            lineResult.RolledUpRate,
            lineResult.RolledUpTotal);
}
