/*
 * Wraps a map of item ids to boolean allocation flags in its own contract type, so the map can be
 * nested as a value inside other messages' dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos
{
    [ProtoContract, DataContract]
    public sealed class CostScheduleAllocationsDto
    {
        public CostScheduleAllocationsDto()
        {
            AllocationsByItem = new Dictionary<Guid, bool>();
        }

        /// <summary>
        /// Stores the caller's dictionary reference as it is, so later changes to that dictionary
        /// show through, and a null argument leaves the map null.
        /// </summary>
        public CostScheduleAllocationsDto(Dictionary<Guid, bool> allocationsByItem)
        {
            AllocationsByItem = allocationsByItem;
        }

        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, bool> AllocationsByItem { get; set; }
    }
}
