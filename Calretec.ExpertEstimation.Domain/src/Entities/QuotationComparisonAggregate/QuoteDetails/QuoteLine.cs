/*
 * Immutable record of one quoter's price line against a quotation resource. It holds the rate,
 * currency code, factors, tax, allocated share, comments, quoter id, and the original adjustment,
 * supplier and resource state. All properties are get-only, so the full constructor is the only
 * place values are set, and the parameterless constructor leaves them at type defaults. Nothing is
 * validated or derived here.
 */
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.QuoteDetails
{
    [ProtoContract(Surrogate = typeof(QuoteLineSurrogate))]
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor", Justification = "Whilst we're setting our virtual members they are null so that's okay")]
    public class QuoteLine : Entity, IQuoteLine
    {
        public QuoteLine()
        {
        }

        public QuoteLine(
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
        {
            // Values are stored exactly as passed. The two ids link this line to a quotation
            // resource and a quoter, and nothing here checks that either exists.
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
            // The three Original values are nullable or reference types, so a line may carry none
            // of them.
            OriginalRateAdjustment = originalRateAdjustment;
            OriginalSupplier = originalSupplier;
            OriginalResourceState = originalResourceState;
        }

        public Guid QuotationResourceId { get; }

        public decimal QuotersRate { get; }

        public string CurrencyCode { get; }

        public decimal Factor { get; }

        public decimal TaxImpost { get; }

        public string Comments { get; }

        public decimal PercentageAllocated { get; }

        public Guid QuoterId { get; }

        public decimal QuantityFactor { get; }

        public decimal? OriginalRateAdjustment { get; }

        public string OriginalSupplier { get; }

        public ResourceState? OriginalResourceState { get; }
    }
}
