using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.QuotationComparison;
using System;

namespace Calretec.ExpertEstimation.Models.Calculation.QuotationComparison
{
    /// <summary>
    /// One quoter's price for one comparison resource. Inputs are fixed by the constructor, while
    /// results are written only through UpdateResults.
    /// </summary>
    public class QuotationComparisonQuoteLineCalculationModel : IHaveQuoteLineCalculationFields, IHaveRateSourceFields
    {
        /// <summary>
        /// Handy because order remains the same (IDs do not) & as a
        /// predefined Guid it can compare/join with
        /// <see cref="QuotationComparisonResource.Id"/>.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Shares a value with RateItemId, so both read the same value after any change to this
        /// property.
        /// </summary>
        public Guid QuotationResourceId { get; set; }

        public decimal QuotersRate { get; }
        public decimal Factor { get; }
        public decimal TaxImpost { get; }
        public string CurrencyCode { get; }
        public Guid QuoterId { get; }

        /// <summary>
        /// Always has a value here, even though the nullable type allows for rates that are missing
        /// elsewhere.
        /// </summary>
        public decimal? Rate => QuotersRate;

        /// <summary>
        /// Result of Project rate conversion...
        /// </summary>
        public decimal CalculatedRate { get; private set; }

        /// <summary>
        /// Set only by UpdateResults and stays zero until that call.
        /// </summary>
        public decimal CalculatedRateInResourceCurrency { get; private set; }

        /// <summary>
        /// (CalculatedQuantity * CalculatedRate) OR (Quantity * RolledUpRate)
        /// if KeepRatesTogether == true
        /// </summary>
        public decimal CalculatedTotal { get; private set; }

        /// <summary>
        /// RolledUpRate and RolledUpTotal are zero until UpdateResults runs.
        /// </summary>
        public decimal RolledUpRate { get; private set; }
        public decimal RolledUpTotal { get; private set; }

        /// <summary>
        /// The constructor seeds this with an initial value, and UpdateResults replaces it.
        /// </summary>
        public decimal PercentageAllocated { get; private set; }
        public decimal IndependentCostEstimateValue { get; private set; }
        /// <summary>
        /// Written from the independentRateAdjustment argument of UpdateResults.
        /// </summary>
        public decimal RateAdjustment { get; private set; }
        public decimal EffectiveFactor { get; private set; }
        public decimal FactoredQuantity { get; private set; }

        /// <summary>
        /// Since <see cref="Rate"/> is the "Quoted Rate" the factor is removed
        /// from the rate to keep the numbers separate... This normalization
        /// means totals will be applied at the correct level.
        /// ___Must be set with normalized value (i.e. don't apply the factor)
        /// </summary>
        public decimal QuantityFactor { get; }

        /// <summary>
        /// Lets rate-source lookups key a line by its resource and its quoter without knowing this
        /// type.
        /// </summary>
        public Guid RateItemId => QuotationResourceId;
        public Guid RateSourceId => QuoterId;

        /// <summary>
        /// Replaces every calculated field in one call. The arguments are positional decimals, so
        /// swapping two of them compiles without error and silently stores the wrong results.
        /// </summary>
        public void UpdateResults(
            decimal calculatedRate,
            decimal calculatedRateInResourceCurrency,
            decimal calculatedTotal,
            decimal percentageAllocated,
            decimal independentRateAdjustment,
            decimal factoredQuantity,
            decimal effectiveFactor,
            decimal independentCostEstimateValue,
            decimal rolledUpRate,
            decimal rolledUpTotal)
        {
            CalculatedRate = calculatedRate;
            CalculatedRateInResourceCurrency = calculatedRateInResourceCurrency;
            CalculatedTotal = calculatedTotal;
            PercentageAllocated = percentageAllocated;
            RateAdjustment = independentRateAdjustment;
            FactoredQuantity = factoredQuantity;
            EffectiveFactor = effectiveFactor;
            IndependentCostEstimateValue = independentCostEstimateValue;
            RolledUpRate = rolledUpRate;
            RolledUpTotal = rolledUpTotal;
        }

        /// <summary>
        /// PercentageAllocated starts from the constructor argument, while the other result fields
        /// start at zero.
        /// </summary>
        public QuotationComparisonQuoteLineCalculationModel(
            Guid id,
            Guid quotationResourceId,
            decimal quotersRate,
            decimal factor,
            decimal taxImpost,
            decimal percentageAllocated,
            string currencyCode,
            Guid quoterId,
            decimal quantityFactor)
        {
            Id = id;
            QuotationResourceId = quotationResourceId;
            QuotersRate = quotersRate;
            Factor = factor;
            TaxImpost = taxImpost;
            PercentageAllocated = percentageAllocated;
            CurrencyCode = currencyCode;
            QuoterId = quoterId;
            QuantityFactor = quantityFactor;
        }
    }
}
