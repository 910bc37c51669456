/*
 * Carries the CostScheduleItemWeighting of each overhead cost schedule item, keyed by item id
 * within a project. An optional client id is forwarded to ClientId.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Services;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemItemWeightingsChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemItemWeightingsChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemItemWeightingsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// This dictionary is the type's only payload of its own. OverwriteList makes protobuf-net
        /// replace it on read rather than extend it.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, CostScheduleItemWeighting> ItemWeightingsByItemId { get; set; } = new Dictionary<Guid, CostScheduleItemWeighting>();
    }
}
