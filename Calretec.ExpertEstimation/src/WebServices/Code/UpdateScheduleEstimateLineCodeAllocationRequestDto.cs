/*
 * Entry naming a parent id, an estimate line id, a code set and a code, plus a flag and a
 * CodeAllocationType, with tags 1 to 4, 200 and 201.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateScheduleEstimateLineCodeAllocationRequestDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ParentId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid EstimateLineId { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public bool ClearAllocation { get; set; }

        /// <summary>
        /// The enum is written as its integer, so CodeAllocationType member values must stay stable
        /// for payloads already stored or sent.
        /// </summary>
        [ProtoMember(4)]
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
