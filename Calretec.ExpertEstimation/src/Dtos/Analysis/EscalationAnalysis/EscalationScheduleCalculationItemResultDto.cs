/*
 * Holds one schedule item's escalation totals, keyed by the item's Id. There is one nullable
 * amount per resource type for the schedule, and another for the cost estimate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.EscalationAnalysis
{
    [ProtoContract]
    [DataContract]
    public class EscalationScheduleCalculationItemResultDto : IIdentifiable
    {
        public EscalationScheduleCalculationItemResultDto()
        {
            // Pre-fills both maps with every entry in CommonConstants.ResourceTypes mapped to
            // null, so each resource type is present before any value is known. ToDictionary
            // throws if that list ever contains a duplicate.
            this.ResourceTypeCostEstimateEscalationTotals = CommonConstants.ResourceTypes.ToDictionary(i => i, i => (decimal?)null);
            this.ResourceTypeEscalationTotals = CommonConstants.ResourceTypes.ToDictionary(i => i, i => (decimal?)null);
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// With OverwriteList, protobuf-net replaces the null-filled map the constructor built
        /// rather than merging the incoming entries into it.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal?> ResourceTypeEscalationTotals { get; set; }

        [ProtoMember(3, OverwriteList = true)]
        [DataMember]
        public Dictionary<ResourceType, decimal?> ResourceTypeCostEstimateEscalationTotals { get; set; }
    }
}
