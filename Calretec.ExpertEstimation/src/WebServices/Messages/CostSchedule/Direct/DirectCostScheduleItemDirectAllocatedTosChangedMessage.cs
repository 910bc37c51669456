/*
 * Reports a CostScheduleAllocationsDto for each direct cost schedule item, and each DTO holds its
 * own map of item ids to flags. The message therefore forms a two-level map from item to item to
 * bool within one project.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemDirectAllocatedTosChangedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemDirectAllocatedTosChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemDirectAllocatedTosChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// The inner maps live in CostScheduleAllocationsDto instances, so each outer entry needs
        /// its own DTO object.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, CostScheduleAllocationsDto> DirectAllocationsByItemId { get; set; } = new Dictionary<Guid, CostScheduleAllocationsDto>();
    }
}
