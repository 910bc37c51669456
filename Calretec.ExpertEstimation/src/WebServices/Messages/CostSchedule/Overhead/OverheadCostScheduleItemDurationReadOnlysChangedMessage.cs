/*
 * Reports, as a bool per item id, whether each overhead cost schedule item's duration is read-only
 * within one project. The optional client id is stored in ClientId.
 */
using Calretec.ExpertEstimation.Services;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleItemDurationReadOnlysChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemDurationReadOnlysChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemDurationReadOnlysChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Entries hold either true or false, and an item absent from the map is not covered by the
        /// message.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, bool> DurationReadOnlysById { get; set; } = new Dictionary<Guid, bool>();
    }
}
