/*
 * Holds one quote line of a quotation comparison on the client. It mixes values a user edits with
 * values that come back as calculation results. UpdateDetails takes the editable fields from a
 * QuoteLineDto. UpdateResult takes the calculated fields from a
 * QuotationComparisonQuoteLineResultDto. The two methods touch separate sets of properties, so
 * either can run without undoing the other. The object also presents itself through the rate
 * source interface, so code written against that interface can read the quoter's rate for the
 * resource.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison
{
    using Calretec.ExpertEstimation.Dtos.Quotations;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.QuotationComparison;
    using System;

    public class QuotationComparisonQuoteLineDataModel : IHaveQuoteLineCalculationFields, Calretec.ExpertEstimation.Interfaces.IHaveRateSourceFields
    {
        /// <summary>
        /// Calculated values are set here and later only by UpdateResult; user-entered values can
        /// also change through UpdateDetails.
        /// </summary>
        public QuotationComparisonQuoteLineDataModel(Guid id, Guid quotationResourceId, string comments, decimal quotersRate, decimal factor, decimal taxImpost, decimal calculatedRate, decimal total, decimal percentageAllocated, decimal rateAdjustment, decimal independentCostEstimateValue, string currencyCode, Guid quoterId, decimal quantityFactor, decimal? factoredQuantity, decimal effectiveFactor, decimal rolledUpRate, decimal rolledUpTotal, decimal? originalRateAdjustment, string originalSupplier, ResourceState? originalResourceState)
        {
            // The constructor assigns every value as given, with no checks. Null strings, null
            // nullables and any decimal, including zero or a negative, are stored unchanged.
            Id = id;
            QuotationResourceId = quotationResourceId;
            Comments = comments;
            QuotersRate = quotersRate;
            Factor = factor;
            TaxImpost = taxImpost;
            CalculatedRate = calculatedRate;
            Total = total;
            PercentageAllocated = percentageAllocated;
            RateAdjustment = rateAdjustment;
            IndependentCostEstimateValue = independentCostEstimateValue;
            CurrencyCode = currencyCode;
            QuoterId = quoterId;
            QuantityFactor = quantityFactor;
            FactoredQuantity = factoredQuantity;
            EffectiveFactor = effectiveFactor;
            RolledUpRate = rolledUpRate;
            RolledUpTotal = rolledUpTotal;
            OriginalRateAdjustment = originalRateAdjustment;
            OriginalSupplier = originalSupplier;
            OriginalResourceState = originalResourceState;
        }

        public Guid Id { get; set; }
        public Guid QuotationResourceId { get; set; }
        public string Comments { get; set; }
        public decimal QuotersRate { get; set; }
        public decimal Factor { get; set; }
        public decimal TaxImpost { get; set; }
        /// <summary>
        /// CalculatedRate, Total and PercentageAllocated have public setters even though
        /// UpdateResult fills them. Code outside this class can therefore overwrite them between
        /// results.
        /// </summary>
        public decimal CalculatedRate { get; set; }
        public decimal Total { get; set; }
        public decimal PercentageAllocated { get; set; }
        /// <summary>
        /// Results from the server; only UpdateResult changes these after construction.
        /// </summary>
        public decimal IndependentCostEstimateValue { get; private set; }
        /// <summary>
        /// UpdateResult fills this from the result's CalculatedAdjustmentRate, a field with a
        /// different name. Whatever value the constructor stored is replaced at the next result.
        /// </summary>
        public decimal RateAdjustment { get; private set; }        
        public string CurrencyCode { get; set; }
        public Guid QuoterId { get; set; }
        public decimal QuantityFactor { get; set; }
        /// <summary>
        /// FactoredQuantity stays nullable, so a null in the result is copied through as null. Only
        /// PercentageAllocated is turned into 0.
        /// </summary>
        public decimal? FactoredQuantity { get; private set; }
        public decimal EffectiveFactor { get; private set; }
        public decimal RolledUpRate { get; private set; }
        public decimal RolledUpTotal { get; private set; }
        /// <summary>
        /// Original values are set only in the constructor.
        /// </summary>
        public decimal? OriginalRateAdjustment { get; private set; }
        public string OriginalSupplier { get; private set; }
        public ResourceState? OriginalResourceState { get; private set; }

        /// <summary>
        /// These members map the quote line onto the rate source fields: the quotation resource is
        /// the rate item and the quoter is the rate source.
        /// </summary>
        public Guid RateItemId => QuotationResourceId;
        
        public Guid RateSourceId => QuoterId;
        
        /// <summary>
        /// QuotersRate is a non-nullable decimal, so Rate never returns null here, even though its
        /// type allows it.
        /// </summary>
        public decimal? Rate => QuotersRate;

        /// <summary>
        /// Copies only the user-entered fields; calculated values stay until the next result.
        /// </summary>
        public void UpdateDetails(QuoteLineDto quoteLineDto)
        {
            Comments = quoteLineDto.Comments;
            // RateItemId and RateSourceId are worked out each time they are read. Once these ids
            // are replaced, both properties report the new values straight away.
            QuotationResourceId = quoteLineDto.QuotationResourceId;
            QuotersRate = quoteLineDto.QuotersRate;
            // Id is not copied, so the line keeps its identity while its resource and quoter can
            // change.
            Factor = quoteLineDto.Factor; 
            TaxImpost = quoteLineDto.TaxImpost;            
            CurrencyCode = quoteLineDto.CurrencyCode;
            QuoterId = quoteLineDto.QuoterId;
            QuantityFactor = quoteLineDto.QuantityFactor;
        }

        public void UpdateResult(QuotationComparisonQuoteLineResultDto quoteLineResult)
        {
            // Each of the nine result fields is overwritten on every call. No check compares old
            // and new values, and none of them is skipped.
            Total = quoteLineResult.Total;
            RateAdjustment = quoteLineResult.CalculatedAdjustmentRate;
            // A missing allocated percentage becomes 0 rather than staying null.
            PercentageAllocated = quoteLineResult.CalculatedPercentageAllocated ?? 0;
            // CalculatedRate takes the result's base-currency rate. QuotersRate keeps what the
            // user entered alongside CurrencyCode.
            CalculatedRate = quoteLineResult.CalculatedRateInBaseCurrency;
            FactoredQuantity = quoteLineResult.FactoredQuantity;
            IndependentCostEstimateValue = quoteLineResult.IndependentCostEstimateValue;
            EffectiveFactor = quoteLineResult.EffectiveFactor;
            RolledUpRate = quoteLineResult.RolledUpRate;
            RolledUpTotal = quoteLineResult.RolledUpTotal;
        }
    }
}
