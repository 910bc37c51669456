/*
 * Base for per-resource calculation results, holding the identity, name, unit, type, folder,
 * calculated rate with its last-change time, usage and per-carbon-factor amounts. Identity and
 * rate fields have private setters, so after construction the rate can change only through
 * SetCalculatedRate, which decides whether the change timestamp moves. The argument-taking
 * constructors normalise a null unit to an empty string and null collections to empty ones.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate
{
    public abstract class ResourceCalculationResult : IResourceCalculationResult
    {
        /// <summary>
        /// Only the carbon map is created here, so ResourceUsage stays null until a serializer or
        /// subclass sets it.
        /// </summary>
        protected ResourceCalculationResult()
        {
            CarbonFactorUsage = new Dictionary<Guid, decimal>();
        }

        protected ResourceCalculationResult(Guid id, string name, string unit, ResourceType resourceType, Guid folderId)
        {
            Id = id;
            Name = name;
            // A null unit becomes an empty string, so Unit is never null after this constructor.
            Unit = unit ?? string.Empty;
            ResourceType = resourceType;
            FolderId = folderId;
            ResourceUsage = new ResourceUsage();
            CarbonFactorUsage = new Dictionary<Guid, decimal>();
        }

        /// <summary>
        /// Used when rebuilding stored results. A null usage or carbon map is replaced by an empty
        /// instance, so callers can add to them without null checks.
        /// </summary>
        protected ResourceCalculationResult(Guid id, string name, string unit, ResourceType resourceType, decimal calculatedRate, DateTimeOffset? rateLastChanged, ResourceUsage resourceUsage, Dictionary<Guid, decimal> carbonFactorUsage, Guid folderId)
        {
            Id = id;
            Name = name;
            Unit = unit ?? string.Empty;
            ResourceType = resourceType;
            CalculatedRate = calculatedRate;
            RateLastChanged = rateLastChanged;
            FolderId = folderId;
            ResourceUsage = resourceUsage ?? new ResourceUsage();
            CarbonFactorUsage = carbonFactorUsage ?? new Dictionary<Guid, decimal>();
        }

        public Guid Id { get; private set; }

        [JsonProperty("N")]
        public string Name { get; private set; }

        [JsonProperty("U")]
        public string Unit { get; private set; }

        [JsonProperty("RT")]
        public ResourceType ResourceType { get; private set; }

        [JsonProperty("FID")]
        public Guid FolderId { get; private set; }

        [JsonProperty("CR")]
        public decimal CalculatedRate { get; private set; }

        [JsonProperty("RLC")]
        public DateTimeOffset? RateLastChanged { get; set; }

        [JsonProperty("RU")]
        public ResourceUsage ResourceUsage { get; private set; }
        /// <summary>
        /// Keyed by Guid with a decimal amount per key; it is publicly settable, so it can be
        /// replaced and is not limited to the map given at construction.
        /// </summary>
        public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; }

        /// <summary>
        /// An equal rate returns at once, so RateLastChanged is left alone even when
        /// modifyRateChangedDate is true. For example, with a rate of 10, setting 10 does nothing.
        /// Setting 12 with the flag false stores 12 but keeps the old timestamp, and setting 12
        /// with the flag true also records rateChanged.
        /// </summary>
        public void SetCalculatedRate(decimal calculatedRate, DateTimeOffset rateChanged, bool modifyRateChangedDate)
        {
            if (CalculatedRate == calculatedRate)
            {
                return;
            }

            CalculatedRate = calculatedRate;

            if (modifyRateChangedDate)
            {
                RateLastChanged = rateChanged;
            }
        }
    }
}
