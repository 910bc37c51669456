/*
 * Carries the new CostScheduleItemState of each overhead cost schedule item, keyed by item id
 * within a project. The optional client id is stored in ClientId.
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
    public sealed class OverheadCostScheduleItemItemStatesChangedMessage  : ProjectScopedMessage
    {
        public OverheadCostScheduleItemItemStatesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemItemStatesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Enum values travel as numbers under protobuf, so changing the enum's numeric values
        /// changes what receivers read.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, CostScheduleItemState> ItemStatesById { get; set; } = new Dictionary<Guid, CostScheduleItemState>();
    }
}
