/*
 * Carries, per overhead cost schedule item id, a CostScheduleItemDirectPercentageAllocatedDto
 * within one project. Only the project id and optional client id come through the constructor, and
 * the map is filled afterwards.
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
    public sealed class OverheadCostScheduleItemDirectPercentageAllocatedChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemDirectPercentageAllocatedChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemDirectPercentageAllocatedChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Field number 1 must stay the same for existing protobuf readers. OverwriteList makes
        /// deserialization replace the dictionary rather than extend it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, CostScheduleItemDirectPercentageAllocatedDto> DirectItemAllocationsByItemId { get; set; } = new Dictionary<Guid, CostScheduleItemDirectPercentageAllocatedDto>();
    }
}
