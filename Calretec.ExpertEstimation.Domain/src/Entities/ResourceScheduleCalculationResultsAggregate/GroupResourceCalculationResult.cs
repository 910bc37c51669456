/*
 * Holds the calculated result for a group resource, whose ResourceType is always fixed to Group by
 * both argument-taking constructors. Besides the shared rate, usage and carbon fields, it carries
 * a base quantity and a nested cost estimate calculation result for the group's contents. Protobuf
 * uses a surrogate type, and JSON uses the marked constructor with short keys.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(GroupResourceCalculationResultSurrogate))]
    public class GroupResourceCalculationResult : ResourceCalculationResult, IGroupResourceCalculationResult
    {
        /// <summary>
        /// Leaves CostEstimateCalculationResult null and BaseQuantity zero, unlike the constructor
        /// below.
        /// </summary>
        public GroupResourceCalculationResult() { }

        public GroupResourceCalculationResult(Guid id, string name, string unit, Guid folderId)
            : base(id, name, unit, ResourceType.Group, folderId)
        {
            // Starts a new group with an empty nested cost result, with zero for both trailing
            // values, so readers of a freshly built group never see a null
            // CostEstimateCalculationResult.
            CostEstimateCalculationResult = new CostEstimateCalculationResult(new ResourceUsage(), new MatrixItemUsage(), null, 0m, 0m);
        }

        /// <summary>
        /// Unlike ResourceUsage and the carbon map, costEstimateCalculationResult is stored as
        /// given with no null replacement.
        /// </summary>
        [JsonConstructor]
        public GroupResourceCalculationResult(Guid id, string name, string unit, decimal calculatedRate, DateTimeOffset? rateLastChanged, ResourceUsage resourceUsage, Dictionary<Guid, decimal> carbonFactorUsage, decimal baseQuantity, ICostEstimateCalculationResult costEstimateCalculationResult, Guid folderId)
            : base(id, name, unit, ResourceType.Group, calculatedRate, rateLastChanged, resourceUsage, carbonFactorUsage, folderId)
        {
            BaseQuantity = baseQuantity;
            CostEstimateCalculationResult = costEstimateCalculationResult;
        }

        [JsonProperty("BQ")]
        public decimal BaseQuantity { get; set; }

        [JsonProperty("CECR")]
        public ICostEstimateCalculationResult CostEstimateCalculationResult { get; set; }
    }
}
