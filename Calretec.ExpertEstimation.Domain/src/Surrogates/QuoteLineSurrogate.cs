/*
 * Carries one quote line as a flat, protobuf-tagged value and converts it to and from the
 * QuoteLine domain entity through two implicit operators. Converting to the surrogate passes the
 * thirteen entity fields into the full constructor. Converting back hands the same fields, in the
 * same order, to the QuoteLine constructor. Both directions turn null into null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.QuoteDetails;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.Quoters;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class QuoteLineSurrogate
    {
        /// <summary>
        /// Leaves every property at its default (Guid.Empty, zero or null); because the properties
        /// have no setters, only the full constructor can give them values in code.
        /// </summary>
        public QuoteLineSurrogate()
        {
        }
        
        /// <summary>
        /// Parameter order must match the argument order in both conversion operators; swapping two
        /// decimals such as factor and quantityFactor would still compile and silently exchange the
        /// values.
        /// </summary>
        public QuoteLineSurrogate(Guid id, Guid quotationResourceId, decimal quotersRate, 
            string currencyCode, decimal factor, decimal taxImpost, string comments, decimal percentageAllocated, 
            Guid quoterId, decimal quantityFactor, decimal? originalRateAdjustment, string originalSupplier, 
            ResourceState? originalResourceState)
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
            OriginalRateAdjustment = originalRateAdjustment;
            OriginalSupplier = originalSupplier;
            OriginalResourceState = originalResourceState;
        }
        
        /// <summary>
        /// Tag numbers, not property names, identify fields in the protobuf encoding; changing or
        /// reusing a tag makes stored data decode into the wrong property.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public Guid QuotationResourceId { get; }
        [ProtoMember(3)]
        public decimal QuotersRate { get; }
        [ProtoMember(4)]
        public string CurrencyCode { get; }
        [ProtoMember(5)]
        public decimal Factor { get; }
        [ProtoMember(6)]
        public decimal TaxImpost { get; }
        [ProtoMember(7)]
        public string Comments { get; }
        [ProtoMember(8)]
        public decimal PercentageAllocated { get; }
        [ProtoMember(9)]
        public Guid QuoterId { get; }
        [ProtoMember(10)]
        public decimal QuantityFactor { get; }
        /// <summary>
        /// Nullable, so a missing original rate adjustment stays distinct from a zero one.
        /// </summary>
        [ProtoMember(11)]
        public decimal? OriginalRateAdjustment { get; }
        [ProtoMember(12)]
        public string OriginalSupplier { get; }
        [ProtoMember(13)]
        public ResourceState? OriginalResourceState { get; }

        /// <summary>
        /// Lets a QuoteLine be used wherever a QuoteLineSurrogate is expected, as QuoterSurrogate
        /// does for each line; a null entity gives a null surrogate rather than an exception.
        /// </summary>
        public static implicit operator QuoteLineSurrogate(QuoteLine value)
        {
            return value == null
                ? null
                : new QuoteLineSurrogate(value.Id, value.QuotationResourceId, value.QuotersRate, value.CurrencyCode, 
                    value.Factor, value.TaxImpost, value.Comments, value.PercentageAllocated, value.QuoterId, 
                    value.QuantityFactor, value.OriginalRateAdjustment, value.OriginalSupplier, 
                    value.OriginalResourceState);
        }

        /// <summary>
        /// Builds a new QuoteLine on each call, so the entity shares no instance with the
        /// surrogate.
        /// </summary>
        public static implicit operator QuoteLine(QuoteLineSurrogate value)
        {
            return value == null
                ? null
                : new QuoteLine(value.Id, value.QuotationResourceId, value.QuotersRate, value.CurrencyCode, 
                    value.Factor, value.TaxImpost, value.Comments, value.PercentageAllocated, value.QuoterId, 
                    value.QuantityFactor, value.OriginalRateAdjustment, value.OriginalSupplier, 
                    value.OriginalResourceState);
        }
    }
}
