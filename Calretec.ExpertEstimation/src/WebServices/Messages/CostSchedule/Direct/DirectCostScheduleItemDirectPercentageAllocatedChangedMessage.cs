/*
 * Carries a CostScheduleItemDirectPercentageAllocatedDto for each direct cost schedule item in one
 * project. Each DTO holds nullable percentages keyed by item id, which gives a two-level map from
 * item to item to percentage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.NestedCollectionDtos;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemDirectPercentageAllocatedChangedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemDirectPercentageAllocatedChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemDirectPercentageAllocatedChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// The value is read outer key first, then inner key: if outer key A holds a DTO that maps
        /// B to 25, the message states 25 for the pair A, B.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, CostScheduleItemDirectPercentageAllocatedDto> DirectItemAllocationsByItemId { get; set; } = new Dictionary<Guid, CostScheduleItemDirectPercentageAllocatedDto>();
    }
}
