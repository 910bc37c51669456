/*
 * Holds the computed figures for one quote line as a plain container: every value arrives through
 * the constructor and nothing is calculated here. Id, the two currency rates and Total are fixed
 * once built, while the other figures can be overwritten later. CalculatedRate is not a
 * constructor parameter and stays zero until it is assigned.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public class QuotationComparisonQuoteLineCalculationResultDomainModel: IQuotationComparisonQuoteLineCalculationResultDomainModel
    {
        /// <summary>
        /// Total comes before independentCostEstimateValue in the parameter list, and
        /// adjustmentRate lands in CalculatedAdjustmentRate. With this many adjacent decimals,
        /// callers must match the positions exactly.
        /// </summary>
        public QuotationComparisonQuoteLineCalculationResultDomainModel(Guid id, decimal calculatedRateInResourceCurrency, decimal calculatedRateInBaseCurrency, decimal adjustmentRate, decimal? calculatedPercentageAllocated, decimal total, decimal independentCostEstimateValue, decimal? factoredQuantity, decimal effectiveFactor, decimal rolledUpRate, decimal rolledUpTotal)
        {
            Id = id; 
            CalculatedRateInResourceCurrency = calculatedRateInResourceCurrency;
            CalculatedRateInBaseCurrency = calculatedRateInBaseCurrency;
            CalculatedAdjustmentRate = adjustmentRate;
            CalculatedPercentageAllocated = calculatedPercentageAllocated;
            IndependentCostEstimateValue = independentCostEstimateValue;
            FactoredQuantity = factoredQuantity;
            EffectiveFactor = effectiveFactor;
            RolledUpRate = rolledUpRate;
            RolledUpTotal = rolledUpTotal;
            Total = total;
        }

        public Guid Id { get; }
        
        public decimal CalculatedRateInResourceCurrency { get; }

        public decimal CalculatedRateInBaseCurrency { get; }

        public decimal CalculatedRate { get; set; }

        public decimal CalculatedAdjustmentRate { get; set; }

        public decimal? CalculatedPercentageAllocated { get; set; }

        public decimal IndependentCostEstimateValue { get; set; }

        public decimal Total { get; }

        public decimal? FactoredQuantity { get; set; }

        public decimal EffectiveFactor { get; set; }

        public decimal RolledUpRate { get; set; }

        public decimal RolledUpTotal { get; set; }
    }
}
