/*
 * Has the same shape and tags as ReplaceDirectCostScheduleAllocationsDto, but its array holds
 * ReplaceOverheadCostScheduleAllocationDto entries, which carry no allocation type.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    [ProtoContract]
    [DataContract]
    public class ReplaceOverheadCostScheduleAllocationsDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ScheduleItemId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        /// <summary>
        /// OverwriteList replaces the empty default array on protobuf-net reads instead of
        /// appending to it.
        /// </summary>
        [ProtoMember(3, OverwriteList = true)]
        [DataMember]
        public ReplaceOverheadCostScheduleAllocationDto[] Allocations { get; set; } = Array.Empty<ReplaceOverheadCostScheduleAllocationDto>();
    }
}
