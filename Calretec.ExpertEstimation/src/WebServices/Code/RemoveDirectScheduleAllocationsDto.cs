/*
 * Names a code set and a code under tags 200 and 201 and lists allocation ids under tag 1.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class RemoveDirectScheduleAllocationsDto
    {
        [ProtoMember(200)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(201)]
        [DataMember]
        public Guid CodeId { get; set; }

        /// <summary>
        /// OverwriteList makes protobuf-net replace, not extend, the empty default array when it
        /// reads tag 1.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Guid[] AllocationIdsToRemove { get; set; } = Array.Empty<Guid>();
    }
}
