/*
 * Groups AddDirectScheduleAllocationDto items under one code set id (tag 200) and one code id (tag
 * 201), serialisable by protobuf-net and DataContractSerializer.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Codes;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class AddDirectScheduleAllocationsDto
    {
        [ProtoMember(200)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(201)]
        [DataMember]
        public Guid CodeId { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace the initialised empty array when it reads tag
        /// 1, instead of appending to it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public AddDirectScheduleAllocationDto[] DirectScheduleItemAllocations { get; set; } = Array.Empty<AddDirectScheduleAllocationDto>();

    }
}
