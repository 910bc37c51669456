/*
 * Models one quoter's priced line for a single quotation resource: the quoted rate, currency,
 * factors, tax, allocation and comments, plus optional original values used by the Original Values
 * quoter. The short public constructor builds a blank line with a new Id and neutral defaults, and
 * the long public one restores every field; both route through the private constructor. Changes go
 * through the UpdateLine overloads, which raise QuotationComparisonQuoteLineUpdated, while
 * SetOriginalValues changes state without raising anything. The rate-source properties expose the
 * same data under the names of the shared rate interfaces.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.QuotationComparison;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    /// <summary>
    /// A <see cref="QuotationComparisonQuoterDomainModel" />s representation of a <see cref="QuoteResource" /> (a <see cref="QuoteLine" />).
    /// </summary>
    /// <remarks>This object should have no reference back to a <see cref="QuotationComparisonQuoterDomainModel" />.</remarks>
    public class QuotationComparisonQuoteLineDomainModel: IQuotationComparisonQuoteLineDomainModel
    {
        /// <summary>
        /// The defaults are rate zero, factor 1, tax zero, empty comments, percentage zero and
        /// quantity factor 1, so a new line contributes nothing until a rate is entered; the
        /// original-value fields stay null.
        /// </summary>
        public QuotationComparisonQuoteLineDomainModel(Guid quotationResourceId, string currencyCode, Guid quoterId)
            : this(
                Guid.NewGuid(), 
                quotationResourceId, 
                decimal.Zero, 
                currencyCode, 
                1, 
                decimal.Zero, 
                string.Empty, 
                decimal.Zero, 
                quoterId, 
                1
            )
        {
        }

        /// <summary>
        /// Sets only the core fields; the original-value properties stay null unless the relocation
        /// constructor or SetOriginalValues fills them.
        /// </summary>
        private QuotationComparisonQuoteLineDomainModel(
            Guid id, 
            Guid quotationResourceId,
            decimal quotersRate, 
            string currencyCode,
            decimal factor,
            decimal taxImpost,
            string comments,
            decimal percentageAllocated, 
            Guid quoterId,
            decimal quantityFactor)
        {
            Id = id;
            QuotationResourceId = quotationResourceId;
            QuotersRate = quotersRate;
            CurrencyCode = currencyCode;
            Factor = factor;
            TaxImpost = taxImpost;
            Comments = comments;
            PercentageAllocated = percentageAllocated;
            QuoterId = quoterId;
            QuantityFactor = quantityFactor;
        }

        /// <remarks>This constructor is needed for relocation.</remarks>
        public QuotationComparisonQuoteLineDomainModel(
            Guid id,
            Guid quotationResourceId,
            decimal quotersRate,
            string currencyCode,
            decimal factor,
            decimal taxImpost,
            string comments,
            decimal percentageAllocated,
            Guid quoterId,
            decimal quantityFactor,
            decimal? originalRateAdjustment,
            string originalSupplier,
            ResourceState? originalResourceState)
            : this(id, quotationResourceId, quotersRate, currencyCode, factor, taxImpost, comments, percentageAllocated, quoterId, quantityFactor)
        {
            OriginalRateAdjustment = originalRateAdjustment;
            OriginalSupplier = originalSupplier;
            OriginalResourceState = originalResourceState;
        }

        public Guid Id { get; }

        public Guid QuotationResourceId { get; }

        public decimal QuotersRate { get; private set; }

        public string CurrencyCode { get; private set; }

        public decimal Factor { get; private set; }

        public decimal TaxImpost { get; private set; }

        public string Comments { get; private set; }

        public decimal PercentageAllocated { get; private set; }

        public Guid QuoterId { get; private set; }

        public decimal QuantityFactor { get; private set; }

        public decimal? OriginalRateAdjustment { get; private set; }

        public string OriginalSupplier { get; private set; }

        public ResourceState? OriginalResourceState { get; private set; }

        // Fields for the implemented interfaces
        public Guid RateItemId => QuotationResourceId;

        /// <summary>
        /// RateSourceId follows QuoterId, so changing the quoter through the long UpdateLine also
        /// changes this value.
        /// </summary>
        public Guid RateSourceId => QuoterId;

        /// <summary>
        /// It is never null here even though the type allows null, so a zero rate is reported as 0
        /// rather than as missing.
        /// </summary>
        public decimal? Rate => QuotersRate;

        /// <summary>
        /// projectId is not stored and only goes into the raised fact. Every editable field is
        /// overwritten, so callers must pass the current values for anything they mean to keep.
        /// </summary>
        public void UpdateLine(Guid projectId, decimal newRate, string newCurrencyCode, decimal newFactor, decimal newTaxImpost, string newComments, decimal percentageAllocated, Guid quoterId, decimal quantityFactor)
        {
            QuotersRate = newRate;
            CurrencyCode = newCurrencyCode;
            Factor = newFactor;
            TaxImpost = newTaxImpost;
            Comments = newComments;
            PercentageAllocated = percentageAllocated;
            QuoterId = quoterId;
            QuantityFactor = quantityFactor;

            DomainFacts.Raise(new QuotationComparisonQuoteLineUpdated(projectId));
        }

        /// <summary>
        /// Touches only rate, currency, factor and tax; comments, percentage allocated, quoter and
        /// quantity factor keep their current values.
        /// </summary>
        public void UpdateLine(Guid projectId, decimal newRate, string newCurrencyCode, decimal newFactor, decimal newTaxImpost)
        {
            QuotersRate = newRate;
            CurrencyCode = newCurrencyCode;
            Factor = newFactor;
            TaxImpost = newTaxImpost;
            DomainFacts.Raise(new QuotationComparisonQuoteLineUpdated(projectId));
        }
        
        /// <summary>
        /// Raises no fact, unlike the UpdateLine overloads, so a change made here is not announced.
        /// </summary>
        public void SetOriginalValues(decimal? originalRateAdjustment, string originalSupplier, ResourceState originalResourceState)
        {
            OriginalRateAdjustment = originalRateAdjustment;
            OriginalSupplier = originalSupplier;
            OriginalResourceState = originalResourceState;
        }
    }
}
