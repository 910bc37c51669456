/*
 * Holds one day's calculated cash flow figures: six per-ResourceType total maps and seven scalar
 * income and deferred amounts, serialized by protobuf-net and DataContract.
 * CalculatedCashFlowScenarioResultDto gathers these rows into its DailyResults list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class CalculatedCashFlowDailyResultDto : IDailyResultDto
    {
        /// <summary>
        /// Tag numbers 1 to 15 fix the wire layout, so changing any of them breaks reading results
        /// that were serialized earlier.
        /// </summary>
        [ProtoMember(1), DataMember]
        public int ResultDayNumber { get; set; }
        
        [ProtoMember(2), DataMember]
        public DateTime PeriodEndDate { get; set; }

        /// <summary>
        /// Each map starts empty, so callers can add or read entries without a null check.
        /// OverwriteList makes protobuf-net replace the map's contents on deserialization instead
        /// of adding to the existing instance.
        /// </summary>
        [ProtoMember(3, OverwriteList = true), DataMember]
        public Dictionary<ResourceType, decimal> ResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal>();
        
        /// <summary>
        /// Reading an absent ResourceType with the indexer throws KeyNotFoundException, so readers
        /// use TryGetValue or ContainsKey on any of these maps.
        /// </summary>
        [ProtoMember(4, OverwriteList = true), DataMember]
        public Dictionary<ResourceType, decimal> AccruedResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal>();

        [ProtoMember(5, OverwriteList = true), DataMember]
        public Dictionary<ResourceType, decimal> IncurredResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal>();

        [ProtoMember(6, OverwriteList = true), DataMember]
        public Dictionary<ResourceType, decimal> EscalationResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal>();

        [ProtoMember(7, OverwriteList = true), DataMember]
        public Dictionary<ResourceType, decimal> EscalationAccruedResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal>();
        
        [ProtoMember(8, OverwriteList = true), DataMember]
        public Dictionary<ResourceType, decimal> EscalationIncurredResourceTypeTotals { get; set; } = new Dictionary<ResourceType, decimal>();

        /// <summary>
        /// The scalar amounts are non-nullable decimals, so an unset value serializes and reads
        /// back as zero.
        /// </summary>
        [ProtoMember(9), DataMember]
        public decimal ClaimIncome { get; set; }

        [ProtoMember(10), DataMember]
        public decimal TotalIncome { get; set; }

        [ProtoMember(11), DataMember]
        public decimal AccruedIncome { get; set; }

        [ProtoMember(12), DataMember]
        public decimal AdvancedDeferredCost { get; set; }

        [ProtoMember(13), DataMember]
        public decimal AdvancedDeferredIncome { get; set; }

        [ProtoMember(14), DataMember]
        public decimal AccruedAdvancedDeferredIncome { get; set; }

        [ProtoMember(15), DataMember]
        public decimal ClaimAdvancedDeferredIncome { get; set; }
    }
}
