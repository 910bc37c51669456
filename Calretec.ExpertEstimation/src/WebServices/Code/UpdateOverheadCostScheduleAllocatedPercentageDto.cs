/*
 * Has the same members as AddOverheadCostScheduleAllocationsDto, but the Guid-to-decimal map sits
 * under tag 1 instead of tag 2, so neither type reads the other's map from a protobuf payload.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateOverheadCostScheduleAllocatedPercentageDto
    {
        [ProtoMember(200)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(201)]
        [DataMember]
        public Guid CodeId { get; set; }

        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, decimal> ItemAllocations { get; set; } = new Dictionary<Guid, decimal>();
    }
}
