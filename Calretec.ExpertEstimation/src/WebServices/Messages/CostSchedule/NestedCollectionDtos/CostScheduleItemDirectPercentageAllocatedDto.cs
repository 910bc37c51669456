/*
 * Holds nullable allocation percentages keyed by item id, used as the nested value type of
 * DirectCostScheduleItemDirectPercentageAllocatedChangedMessage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos
{
    [ProtoContract, DataContract]
    public sealed class CostScheduleItemDirectPercentageAllocatedDto
    {
        public CostScheduleItemDirectPercentageAllocatedDto()
        {
            // This is the only constructor, so every instance starts with an empty map rather than
            // null.
            AllocationPercentagesByItemId = new Dictionary<Guid, decimal?>();
        }

        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, decimal?> AllocationPercentagesByItemId { get; set; }
    }
}
