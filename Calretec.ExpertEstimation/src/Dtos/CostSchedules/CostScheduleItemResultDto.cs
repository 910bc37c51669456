/*
 * Carries the calculated results for one cost schedule item. These cover the item's own estimate
 * figures, the separate cost estimate figures, resource and carbon usage, formula details and
 * anticipated values. Three serializers can handle it (binary Serializable, protobuf-net and
 * DataContract). On the protobuf wire each value is identified by its ProtoMember tag, not by the
 * property name or its position. The direct and overhead result types derive from it and add
 * nothing, so a receiver learns the item kind from the concrete type alone.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Utils;


namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
    /// <summary>
    /// protobuf-net writes the subtype under tag 10001 or 10002, so these numbers must stay
    /// distinct from the member tags 100–128 below and must not change once data has been
    /// exchanged.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(10001, typeof(DirectCostScheduleItemResultDto))]
    [ProtoInclude(10002,typeof(OverheadCostScheduleItemResultDto))]
    [DataContract]
    public class CostScheduleItemResultDto
    {
        /// <summary>
        /// Tags are not in declaration order, for example 103 sits before 101; reordering
        /// properties is harmless, but renumbering breaks existing payloads.
        /// </summary>
        [ProtoMember(100)]
        [DataMember]
        public Guid Id { get; set; }
        
        /// <summary>
        /// OverwriteList makes protobuf-net replace the collection on deserialization instead of
        /// adding entries into the one the initializer created, so merging into an existing
        /// instance does not keep old keys.
        /// </summary>
        [ProtoMember(103, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal> EscalationTotalByResourceId { get; set; } = new();

        /// <summary>
        /// Nullable, so a missing rate stays distinct from a rate of zero; protobuf-net writes
        /// nothing for null.
        /// </summary>
        [ProtoMember(101)]
        [DataMember]
        public decimal? EstimatedRate { get; set; }

        [ProtoMember(102)]
        [DataMember]
        public decimal? EstimatedTotal { get; set; }

        [ProtoMember(104, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal> CostEstimateEscalationTotalByResourceId { get; set; } = new();
        
        [ProtoMember(105)]
        [DataMember]
        public decimal? EstimatedTotalExcludingResourcesWithSellRates { get; set; }
        
        [ProtoMember(106)]
        [DataMember]
        public decimal? CostEstimateEstimatedRate { get; set; }

        [ProtoMember(107)]
        [DataMember]
        public decimal? CostEstimateEstimatedTotal { get; set; }

        [ProtoMember(108)]
        [DataMember]
        public decimal? CostEstimateTotalExcludingResourcesWithSellRates { get; set; }

        [ProtoMember(109)]
        [DataMember]
        public bool IsSummationFormula { get; set; }
        
        /// <summary>
        /// Values are nullable as well, so a resource type can be present as a key with no total.
        /// </summary>
        [ProtoMember(110, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; set; } = new();

        [ProtoMember(111, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal?> ResourceTypeCostEstimateTotals { get; set; } = new();

        [ProtoMember(112)]
        [DataMember]
        public ResourceUsageDto ResourceUsage { get; set; }

        [ProtoMember(113)]
        [DataMember]
        public ResourceUsageDto CombinedResourceUsage { get; set; }

        [ProtoMember(114)]
        [DataMember]
        public CostEstimateSummaryDto CostEstimateSummary { get; set; }

        [ProtoMember(115, OverwriteList = true)]
        [DataMember]
        public List<Range<int>> FormulaItemNumberReferences { get; set; } = new();
        
        [ProtoMember(116, OverwriteList = true)]
        [DataMember]
        public Dictionary<string, ReferencedDefineDto> ReferencedDefines { get; set; } = new();
        
        [ProtoMember(117)]
        [DataMember]
        public string ExpandedFormula { get; set; }

        [ProtoMember(118)]
        [DataMember]
        public string FormulaError { get; set; }

        [ProtoMember(119)]
        [DataMember]
        public decimal? Quantity { get; set; }

        [ProtoMember(120)]
        [DataMember]
        public decimal? AnticipatedRate { get; set; }

        [ProtoMember(121)]
        [DataMember]
        public decimal? AnticipatedTotal { get; set; }
        
        [ProtoMember(122)]
        [DataMember]
        public decimal? ItemAnticipatedRate { get; set; }

        [ProtoMember(123)]
        [DataMember]
        public decimal? ItemAnticipatedTotal { get; set; }

        [ProtoMember(124)]
        [DataMember]
        public decimal? AnticipatedPercentageDifference { get; set; }

        [ProtoMember(125)]
        [DataMember]
        public decimal? ItemAnticipatedPercentageDifference { get; set; }
        
        [ProtoMember(126)]
        [DataMember]
        public bool IsEffectivelyExcluded { get; set; }

        [ProtoMember(127, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal> CarbonFactorUsage { get; set; } = new();

        [ProtoMember(128, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal> CombinedCarbonFactorUsage { get; set; } = new();
    }
}
