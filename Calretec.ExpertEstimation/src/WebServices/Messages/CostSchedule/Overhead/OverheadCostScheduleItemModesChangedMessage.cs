/*
 * Reports the new CostScheduleItemMode of each overhead cost schedule item, keyed by item id
 * within one project. The optional client id is copied to ClientId.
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
    public sealed class OverheadCostScheduleItemModesChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemModesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemModesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Enum values go over protobuf as numbers, so changing the enum's numeric values alters
        /// what receivers see.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, CostScheduleItemMode> ModesById { get; set; } = new Dictionary<Guid, CostScheduleItemMode>();
    }
}
