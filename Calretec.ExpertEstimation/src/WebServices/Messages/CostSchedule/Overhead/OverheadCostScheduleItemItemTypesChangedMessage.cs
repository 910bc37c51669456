/*
 * Reports the new CostScheduleItemType of each overhead cost schedule item, keyed by item id
 * within one project. The optional client id goes to the inherited ClientId.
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
    public sealed class OverheadCostScheduleItemItemTypesChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemItemTypesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemItemTypesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Starts empty and is filled after construction. Field 1 is replaced as a whole when read
        /// by protobuf-net.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, CostScheduleItemType> ItemTypesById { get; set; } = new Dictionary<Guid, CostScheduleItemType>();
    }
}
