/*
 * Holds one resource type's estimated cost breakdown in a save point. Direct and overhead costs
 * are stored split by whether resources use sell rates, alongside risk and opportunities and
 * pre-margin adjustments totals. The combined direct and overhead figures are computed on read
 * rather than stored. Stored values are nullable and get-only, set through the JSON constructor;
 * protobuf uses a surrogate.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    [ProtoContract(Surrogate = typeof(SavePointResourceTypeEstimatedCostsResultsSurrogate))]
    public class SavePointResourceTypeEstimatedCostsResults : ISavePointResourceTypeEstimatedCostsResults
    {
        public SavePointResourceTypeEstimatedCostsResults() { }

        [JsonConstructor]
        public SavePointResourceTypeEstimatedCostsResults(ResourceType type, decimal? directTotalWithSellRates, decimal? directTotalWithoutSellRates, decimal? overheadTotalWithSellRates, decimal? overheadTotalWithoutSellRates, decimal? riskAndOpportunitiesTotal, decimal? premarginAdjustmentsTotal)
        {
            Type = type;
            DirectTotalWithSellRates = directTotalWithSellRates;
            DirectTotalWithoutSellRates = directTotalWithoutSellRates;
            OverheadTotalWithSellRates = overheadTotalWithSellRates;
            OverheadTotalWithoutSellRates = overheadTotalWithoutSellRates;
            RiskAndOpportunitiesTotal = riskAndOpportunitiesTotal;
            PremarginAdjustmentsTotal = premarginAdjustmentsTotal;
        }

        public ResourceType Type { get; }
        public decimal? DirectTotalWithSellRates { get; }
        public decimal? DirectTotalWithoutSellRates { get; }
        /// <summary>
        /// Missing halves count as zero, so the sum is never null. For example, null with sell
        /// rates and 5 without gives 5, and two nulls give 0.
        /// </summary>
        [JsonIgnore] // Ignore so that there's one canonical value
        public decimal DirectTotal => (DirectTotalWithSellRates ?? 0) + (DirectTotalWithoutSellRates ?? 0);
        public decimal? OverheadTotalWithSellRates { get; }
        public decimal? OverheadTotalWithoutSellRates { get; }
        /// <summary>
        /// Uses the same rule as DirectTotal. With 3 and null the result is 3.
        /// </summary>
        [JsonIgnore] // Ignore so that there's one canonical value
        public decimal OverheadTotal => (OverheadTotalWithSellRates ?? 0) + (OverheadTotalWithoutSellRates ?? 0);
        public decimal? RiskAndOpportunitiesTotal { get; }
        public decimal? PremarginAdjustmentsTotal { get; }
    }
}
