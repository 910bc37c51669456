/*
 * Has the same layout as UpdateDirectScheduleAllocationPercentagesDto, but the map under tag 1
 * holds a CodeAllocationType for each Guid key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class UpdateDirectScheduleAllocationTypesDto
    {
        [ProtoMember(200)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(201)]
        [DataMember]
        public Guid CodeId { get; set; }

        /// <summary>
        /// Enum values cross the protobuf wire as integers, so the numeric values of
        /// CodeAllocationType members must stay fixed.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, CodeAllocationType> AllocationTypesByAllocationId { get; set; } = new Dictionary<Guid, CodeAllocationType>();
    }
}
