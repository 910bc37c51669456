/*
 * Holds the estimated cost totals stored in a save point: direct, overhead, risk and
 * opportunities, pre-margin adjustments and overall cost, each nullable, plus one breakdown per
 * resource type. Totals are get-only; protobuf goes through a surrogate and JSON through the
 * marked constructor.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    [ProtoContract(Surrogate = typeof(SavePointEstimatedCostResultsSurrogate))]
    public class SavePointEstimatedCostResults : ISavePointEstimatedCostResults
    {
        /// <summary>
        /// Totals stay null and the breakdown starts as an empty list rather than null.
        /// </summary>
        public SavePointEstimatedCostResults()
        {
            ResourceTypeResults = new List<ISavePointResourceTypeEstimatedCostsResults>();
        }

        /// <summary>
        /// The breakdown sequence is stored as given, without a copy or a null replacement.
        /// </summary>
        [JsonConstructor] 
        public SavePointEstimatedCostResults(decimal? directTotal, decimal? overheadTotal, decimal? riskAndOpportunitiesTotal, decimal? premarginAdjustmentsTotal, decimal? totalCost, IEnumerable<ISavePointResourceTypeEstimatedCostsResults> resourceTypeResults)
        {
            DirectTotal = directTotal;
            OverheadTotal = overheadTotal;
            RiskAndOpportunitiesTotal = riskAndOpportunitiesTotal;
            PremarginAdjustmentsTotal = premarginAdjustmentsTotal;
            TotalCost = totalCost;
            ResourceTypeResults = resourceTypeResults;
        }

        public decimal? DirectTotal { get; }
        public decimal? OverheadTotal { get; }
        public decimal? RiskAndOpportunitiesTotal { get; }
        public decimal? PremarginAdjustmentsTotal { get; }
        public decimal? TotalCost { get; }
        public IEnumerable<ISavePointResourceTypeEstimatedCostsResults> ResourceTypeResults { get; private set; }
    }
}
