/*
 * Immutable record of the figures calculated for one quote line. It holds rates in resource and
 * base currency, the adjustment rate, the allocated percentage, the total, the independent cost
 * estimate value, the factored quantity, the effective factor, and the rolled-up rate and total.
 * Nothing is computed here: the full constructor stores the values passed in, and the
 * parameterless one leaves them at defaults.
 */
using ProtoBuf;
using System;
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(QuoteLineCalculationResultSurrogate))]
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor", Justification = "Whilst we're setting our virtual members they are null so that's okay")]
    public class QuoteLineCalculationResult : Entity, IQuoteLineCalculationResult
    {
        public QuoteLineCalculationResult()
        {
        }

        public QuoteLineCalculationResult(Guid id, decimal calculatedRateInResourceCurrency, decimal calculatedRateInBaseCurrency, decimal adjustmentRate, decimal? calculatedPercentageAllocated, decimal total, decimal independentCostEstimateValue, decimal? factoredQuantity, decimal effectiveFactor, decimal rolledUpRate, decimal rolledUpTotal)
        {
            Id = id;
            CalculatedRateInResourceCurrency = calculatedRateInResourceCurrency;
            CalculatedRateInBaseCurrency = calculatedRateInBaseCurrency;
            // The adjustmentRate parameter feeds CalculatedAdjustmentRate, the only property whose
            // name differs from its parameter.
            CalculatedAdjustmentRate = adjustmentRate;
            CalculatedPercentageAllocated = calculatedPercentageAllocated;
            IndependentCostEstimateValue = independentCostEstimateValue;
            FactoredQuantity = factoredQuantity;
            EffectiveFactor = effectiveFactor;
            RolledUpRate = rolledUpRate;
            RolledUpTotal = rolledUpTotal;
            // total is the sixth parameter but is assigned last, so positional callers must follow
            // the parameter list, not this assignment order.
            Total = total;
        }

        public decimal CalculatedAdjustmentRate { get; }

        /// <summary>
        /// CalculatedPercentageAllocated and FactoredQuantity are the only nullable figures, so
        /// they may be absent while every other figure holds a value.
        /// </summary>
        public decimal? CalculatedPercentageAllocated { get; }

        public decimal IndependentCostEstimateValue { get; }

        public decimal CalculatedRateInResourceCurrency { get; }

        public decimal CalculatedRateInBaseCurrency { get; }

        public decimal Total { get; }

        public decimal? FactoredQuantity { get; }

        public decimal EffectiveFactor { get; }

        public decimal RolledUpRate { get; }

        public decimal RolledUpTotal { get; }
    }
}
