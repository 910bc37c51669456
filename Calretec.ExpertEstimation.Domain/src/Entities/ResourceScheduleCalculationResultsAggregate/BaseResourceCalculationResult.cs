/*
 * Holds the calculated result for a single non-group resource. It adds a nullable per-unit margin
 * and a nullable calculation result to the fields shared through ResourceCalculationResult.
 * Protobuf reads and writes it through a surrogate type, while JSON goes through the marked
 * constructor and the short property keys.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(BaseResourceCalculationResultSurrogate))]
    public class BaseResourceCalculationResult : ResourceCalculationResult, IBaseResourceCalculationResult
    {
        public BaseResourceCalculationResult() { }

        /// <summary>
        /// Leaves CalculatedRate at zero and RateLastChanged, MarginPerUnitIfUsingSellRate and
        /// ResourceCalculationResult null. The base constructor supplies an empty ResourceUsage and
        /// carbon map.
        /// </summary>
        public BaseResourceCalculationResult(Guid id, string name, string unit, ResourceType resourceType, Guid folderId)
            : base(id, name, unit, resourceType, folderId)
        {
        }

        /// <summary>
        /// Rebuilds a stored result. The base constructor replaces a null resourceUsage or
        /// carbonFactorUsage with an empty instance, while the two nullable decimals are kept even
        /// when null.
        /// </summary>
        [JsonConstructor]
        public BaseResourceCalculationResult(Guid id, string name, string unit, ResourceType resourceType, decimal calculatedRate, DateTimeOffset? rateLastChanged, ResourceUsage resourceUsage, decimal? marginPerUnitIfUsingSellRate, decimal? resourceCalculationResult, Dictionary<Guid, decimal> carbonFactorUsage, Guid folderId)
            : base(id, name, unit, resourceType, calculatedRate, rateLastChanged, resourceUsage, carbonFactorUsage, folderId)
        {
            MarginPerUnitIfUsingSellRate = marginPerUnitIfUsingSellRate;
            ResourceCalculationResult = resourceCalculationResult;
        }

        [JsonProperty("MPUIUSR")]
        public decimal? MarginPerUnitIfUsingSellRate { get; set; }

        [JsonProperty("RCR")]
        public decimal? ResourceCalculationResult { get; set; }
    }
}
