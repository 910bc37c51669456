/*
 * Matches UpdateScheduleEstimateLineCodeAllocationRequestDto without the flag, so AllocationType
 * moves from tag 4 to tag 3 and the two types' payloads do not line up for that field.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateScheduleEstimateLineCodeAllocationTypeRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ParentId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid EstimateLineId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public CodeAllocationType AllocationType { get; set; }

        [ProtoMember(200)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(201)]
        [DataMember]
        public Guid CodeId { get; set; }
    }
}
