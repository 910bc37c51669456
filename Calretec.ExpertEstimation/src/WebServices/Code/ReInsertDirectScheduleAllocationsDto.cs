/*
 * Groups ReInsertDirectScheduleAllocationDto items under one code set id and code id, using the
 * same tag layout (200, 201, 1) as AddDirectScheduleAllocationsDto.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Codes;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class ReInsertDirectScheduleAllocationsDto
    {
        [ProtoMember(200)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(201)]
        [DataMember]
        public Guid CodeId { get; set; }

        /// <summary>
        /// OverwriteList replaces the empty default array on protobuf-net deserialisation instead
        /// of concatenating onto it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public ReInsertDirectScheduleAllocationDto[] ReInsertDirectScheduleItemAllocations { get; set; } = Array.Empty<ReInsertDirectScheduleAllocationDto>();
    }
}
