/*
 * Carries the computed rates, totals, factors and rolled-up values of one quote line between
 * QuoteLineCalculationResult and a protobuf-net contract. There are no lists or nested types, so
 * the parameterless constructor sets nothing. Null converts to null in both directions.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class QuoteLineCalculationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        /// <summary>
        /// The rate is kept once in the resource currency and once in the base currency. Nothing
        /// here converts between the two.
        /// </summary>
        [ProtoMember(2)]
        public decimal CalculatedRateInResourceCurrency { get; }

        [ProtoMember(3)]
        public decimal CalculatedRateInBaseCurrency { get; }

        [ProtoMember(4)]
        public decimal CalculatedAdjustmentRate { get; }

        /// <summary>
        /// Only this property and FactoredQuantity are nullable. A null value is carried through
        /// unchanged rather than turned into zero.
        /// </summary>
        [ProtoMember(5)]
        public decimal? CalculatedPercentageAllocated { get; }

        [ProtoMember(6)]
        public decimal Total { get; }

        [ProtoMember(7)]
        public decimal IndependentCostEstimateValue { get; }

        [ProtoMember(8)]
        public decimal? FactoredQuantity { get; }

        [ProtoMember(9)]
        public decimal EffectiveFactor { get; }

        [ProtoMember(10)]
        public decimal RolledUpRate { get; }

        [ProtoMember(11)]
        public decimal RolledUpTotal { get; }

        public QuoteLineCalculationResultSurrogate()
        {
        }

        /// <summary>
        /// The ten parameters after id are all decimal or decimal?, so the compiler cannot catch
        /// two of them passed in swapped positions. Both operators below must keep exactly this
        /// order.
        /// </summary>
        public QuoteLineCalculationResultSurrogate(Guid id, decimal calculatedRateInResourceCurrency, decimal calculatedRateInBaseCurrency,
            decimal calculatedAdjustmentRate, decimal? calculatedPercentageAllocated, decimal total, decimal independentCostEstimateValue,
            decimal? factoredQuantity, decimal effectiveFactor, decimal rolledUpRate, decimal rolledUpTotal)
        {
            Id = id;
            CalculatedRateInResourceCurrency = calculatedRateInResourceCurrency;
            CalculatedRateInBaseCurrency = calculatedRateInBaseCurrency;
            CalculatedAdjustmentRate = calculatedAdjustmentRate;
            CalculatedPercentageAllocated = calculatedPercentageAllocated;
            Total = total;
            IndependentCostEstimateValue = independentCostEstimateValue;
            FactoredQuantity = factoredQuantity;
            EffectiveFactor = effectiveFactor;
            RolledUpRate = rolledUpRate;
            RolledUpTotal = rolledUpTotal;
        }

        /// <summary>
        /// This operator passes the same eleven values, in the same order, as the reverse operator.
        /// A member added to the entity must be added here with a new field number, to the
        /// constructor and to both operators.
        /// </summary>
        public static implicit operator QuoteLineCalculationResultSurrogate(QuoteLineCalculationResult value)
        {
            return value == null ? null : new QuoteLineCalculationResultSurrogate(
                value.Id,
                value.CalculatedRateInResourceCurrency,
                value.CalculatedRateInBaseCurrency,
                value.CalculatedAdjustmentRate,
                value.CalculatedPercentageAllocated,
                value.Total,
                value.IndependentCostEstimateValue,
                value.FactoredQuantity,
                value.EffectiveFactor,
                value.RolledUpRate,
                value.RolledUpTotal);
        }

        public static implicit operator QuoteLineCalculationResult(QuoteLineCalculationResultSurrogate value)
        {
            return value == null ? null : new QuoteLineCalculationResult(
                value.Id,
                value.CalculatedRateInResourceCurrency,
                value.CalculatedRateInBaseCurrency,
                value.CalculatedAdjustmentRate,
                value.CalculatedPercentageAllocated,
                value.Total,
                value.IndependentCostEstimateValue,
                value.FactoredQuantity,
                value.EffectiveFactor,
                value.RolledUpRate,
                value.RolledUpTotal);
        }
    }
}
