/*
 * Holds the rate inputs for one resource as fixed values: the constructor copies its seven
 * arguments into get-only properties, and nothing can change them afterwards.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Models.Calculation.Resources
{
    /// <summary>
    /// Inputs for one resource's rate. BaseRate, AppliedFactor and TaxImpost may be null, while
    /// RateAdjustment always carries a value.
    /// </summary>
    public class ResourceCalculationModel
    {
        /// <summary>
        /// Each argument is stored unchanged and nothing is checked, so a null or empty currency
        /// code is kept as given.
        /// </summary>
        public ResourceCalculationModel(
            Guid id,
            ResourceType resourceType,
            string currencyCode,
            decimal? baseRate,
            decimal? appliedFactor,
            decimal? taxImpost,
            decimal rateAdjustment
            )
        {
            Id = id;
            ResourceType = resourceType;
            CurrencyCode = currencyCode;
            BaseRate = baseRate;
            AppliedFactor = appliedFactor;
            TaxImpost = taxImpost;
            RateAdjustment = rateAdjustment;
        }

        /// <summary>
        /// These properties have no setters, so changing a resource's rate inputs means building a
        /// new instance.
        /// </summary>
        public Guid Id { get; }
        public ResourceType ResourceType { get; }
        public string CurrencyCode { get; }
        public decimal? BaseRate { get; }
        public decimal? AppliedFactor { get; }
        public decimal? TaxImpost { get; }
        public decimal RateAdjustment { get; }
    }
}
