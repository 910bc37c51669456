/*
 * Reports, per overhead cost schedule item id, the direct allocations now set on it as a
 * CostScheduleAllocationsDto. The optional client id goes to the inherited ClientId, and the
 * dictionary is filled after construction.
 */
using Calretec.ExpertEstimation.Services;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemDirectAllocatedTosChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemDirectAllocatedTosChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemDirectAllocatedTosChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// OverwriteList stops a deserialized message from mixing its entries into the initialised
        /// empty dictionary.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, CostScheduleAllocationsDto> DirectAllocationsByItemId { get; set; } = new Dictionary<Guid, CostScheduleAllocationsDto>();
    }
}
