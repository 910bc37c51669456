/*
 * Carries one quoter's priced line for a quotation resource: the quoter's rate, factors, tax,
 * calculated and rolled-up rates and totals, allocation, adjustment, currency, and the original
 * rate adjustment, supplier and resource state. Every setter is private, so values come only from
 * the long constructor or from protobuf-net. Three ignored members map the line onto
 * IHaveRateSourceFields, letting interface-based code read the quotation resource id, quoter id
 * and quoter's rate.
 */
using System;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Quotations
{
    [ProtoContract]
    public class QuoteLineDto : IHaveRateSourceFields, IIdentifiable
    {
        /// <summary>
        /// Used by protobuf-net; every member stays at its default, leaving the nullable and string
        /// members null.
        /// </summary>
        public QuoteLineDto()
        {
        }

        /// <summary>
        /// Each argument goes straight to its property with no checks or derivation, so
        /// CalculatedRate, Total, RolledUpRate and the other figures arrive already worked out by
        /// the caller.
        /// </summary>
        public QuoteLineDto(Guid id, Guid quotationResourceId, string comments, decimal quotersRate, decimal factor, decimal taxImpost, decimal calculatedRate, decimal total, decimal percentageAllocated, decimal rateAdjustment, decimal independentCostEstimateValue, string currencyCode, Guid quoterId, decimal quantityFactor, decimal? factoredQuantity, decimal effectiveFactor, decimal rolledUpRate, decimal rolledUpTotal, decimal? originalRateAdjustment, string originalSupplier, ResourceState? originalResourceState)
        {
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

        [ProtoMember(1)]
        public Guid Id { get; private set; }


        [ProtoMember(2)]
        public Guid QuotationResourceId { get; private set; }

        [ProtoMember(3)]
        public string Comments { get; private set; }

        [ProtoMember(4)]
        public decimal QuotersRate { get; private set; }

        [ProtoMember(5)]
        public decimal Factor { get; private set; }

        [ProtoMember(6)]
        public decimal TaxImpost { get; private set; }

        [ProtoMember(7)]
        public decimal CalculatedRate { get; private set; }

        [ProtoMember(8)]
        public decimal Total { get; private set; }

        [ProtoMember(9)]
        public decimal PercentageAllocated { get; private set; }

        [ProtoMember(10)]
        public decimal RateAdjustment { get; private set; }

        [ProtoMember(11)]
        public decimal IndependentCostEstimateValue { get; private set; }

        [ProtoMember(12)]
        public string CurrencyCode { get; private set; }


        [ProtoMember(13)]
        public Guid QuoterId { get; private set; }

        [ProtoMember(14)]
        public decimal QuantityFactor { get; private set; }

        /// <summary>
        /// Nullable, so it can be absent while QuantityFactor always has a value.
        /// </summary>
        [ProtoMember(15)]
        public decimal? FactoredQuantity { get; private set; }

        [ProtoMember(16)]
        public decimal EffectiveFactor { get; private set; }

        [ProtoMember(17)]
        public decimal RolledUpRate { get; private set; }

        /// <summary>
        /// Tags 18 to 21 are not used by this class; 22 follows 17.
        /// </summary>
        [ProtoMember(22)]
        public decimal RolledUpTotal { get; private set; }

        /// <summary>
        /// The Original members are nullable or strings, so each can be absent on its own.
        /// </summary>
        [ProtoMember(23)]
        public decimal? OriginalRateAdjustment { get; private set; }

        [ProtoMember(24)]
        public string OriginalSupplier { get; private set; }

        [ProtoMember(25)]
        public ResourceState? OriginalResourceState { get; private set; }

        /// <summary>
        /// ProtoIgnore keeps these interface projections off the wire, since they only re-expose
        /// QuotationResourceId, QuoterId and QuotersRate.
        /// </summary>
        [ProtoIgnore]
        public Guid RateItemId => QuotationResourceId;

        [ProtoIgnore]
        public Guid RateSourceId => QuoterId;

        /// <summary>
        /// Always has a value, because it wraps the non-nullable QuotersRate.
        /// </summary>
        [ProtoIgnore]
        public decimal? Rate => QuotersRate;
    }
}
