/*
 * Represents a single rate line in a quote. It ties a quotation resource to a quoter's rate,
 * currency, factors, tax impost, allocation percentage and comments, plus an original rate
 * adjustment, supplier and state. Values are set at construction and changed only through
 * UpdateLine. UpdateLine overwrites every value except QuotationResourceId and Id, then raises one
 * domain fact that carries only the project id.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate.QuoteDetails
{
    public class QuoteLine : Entity, IQuoteLine
    {
        /// <summary>
        /// Takes the twelve values in the order they are stored. The JSON constructor runs this one
        /// first and then sets Id.
        /// </summary>
        public QuoteLine(Guid quotationResourceId,
                        decimal quotersRate,
                        string currencyCode,
                        decimal factor,
                        decimal taxImpost,
                        string comments,
                        decimal percentageAllocated,
                        decimal originalRateAdjustment,
                        string originalSupplier,
                        ResourceState originalState,
                        decimal quoteFactor,
                        Guid quoterId)
        {
            QuotationResourceId = quotationResourceId;
            QuotersRate = quotersRate;
            CurrencyCode = currencyCode;
            Factor = factor;
            TaxImpost = taxImpost;
            Comments = comments;
            PercentageAllocated = percentageAllocated;
            OriginalRateAdjustment = originalRateAdjustment;
            OriginalSupplier = originalSupplier;
            OriginalState = originalState;
            QuoteFactor = quoteFactor;
            QuoterId = quoterId;
        }

        [JsonConstructor]
        public QuoteLine(Guid id,
                        Guid quotationResourceId,
                        decimal quotersRate,
                        string currencyCode,
                        decimal factor,
                        decimal taxImpost,
                        string comments,
                        decimal percentageAllocated,
                        decimal originalRateAdjustment,
                        string originalSupplier,
                        ResourceState originalState,
                        decimal quoteFactor,
                        Guid quoterId)
            : this(quotationResourceId, quotersRate, currencyCode, factor, taxImpost, comments, percentageAllocated, originalRateAdjustment, originalSupplier, originalState, quoteFactor, quoterId)
        {
            Id = id;
        }

        public Guid QuotationResourceId { get; private set; }

        public decimal QuotersRate { get; private set; }

        public string CurrencyCode { get; private set; }

        public decimal Factor { get; private set; }

        public decimal TaxImpost { get; private set; }

        public string Comments { get; private set; }

        public decimal PercentageAllocated { get; private set; }

        public decimal OriginalRateAdjustment { get; private set; }

        public string OriginalSupplier { get; private set; }

        public ResourceState OriginalState { get; private set; }

        public decimal QuoteFactor { get; private set; }
        public Guid QuoterId { get; private set; }

        /// <summary>
        /// The parameter order differs from the constructors. Here the order is state, supplier,
        /// rate adjustment; the constructors take rate adjustment, supplier, state, so positional
        /// calls must follow each signature. Nothing is compared before assigning, so a fact is
        /// raised even when no value changes.
        /// </summary>
        public void UpdateLine(Guid projectId,
                                decimal newRate,
                                string newCurrencyCode,
                                decimal newFactor,
                                decimal newTaxImpost,
                                string newComments,
                                decimal percentageAllocated,
                                ResourceState state,
                                string supplier,
                                decimal rateAdjustment,
                                decimal quoteFactor,
                                Guid quoterId)
        {
            QuotersRate = newRate;
            CurrencyCode = newCurrencyCode;
            Factor = newFactor;
            TaxImpost = newTaxImpost;
            Comments = newComments;
            PercentageAllocated = percentageAllocated;
            // The state, supplier and rateAdjustment arguments overwrite the Original* values, so
            // those fields hold whatever the latest update passed in.
            OriginalState = state;
            OriginalSupplier = supplier;
            OriginalRateAdjustment = rateAdjustment;
            QuoteFactor = quoteFactor;
            // The quoter id is replaced as well, so an update can move the line to another quoter.
            QuoterId = quoterId;

            DomainFacts.Raise(new QuotationComparisonQuoteLineUpdated(projectId));
        }
    }
}
