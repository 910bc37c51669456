/*
 * Carries a code allocation change for a resource, either alone or within an estimate line, as
 * protobuf-net and data contract messages. Each request names its target and carries a
 * ClearAllocation flag plus a CodeSetId and CodeId pair.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateResourceCodeAllocationRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ResourceId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public bool ClearAllocation { get; set; }

        /// <summary>
        /// Field numbers 200 and 201 identify these members on the protobuf wire. Renumbering them
        /// breaks exchange with peers built on the current numbers.
        /// </summary>
        [ProtoMember(200)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(201)]
        [DataMember]
        public Guid CodeId { get; set; }
    }


    [ProtoContract]
    [DataContract]
    public class UpdateResourceEstimateLineCodeAllocationRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid EstimateLineId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid ResourceId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public bool ClearAllocation { get; set; }

        [ProtoMember(200)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(201)]
        [DataMember]
        public Guid CodeId { get; set; }
    }
}
