/*
 * Reports, per overhead cost schedule item id, whether the item is quoted within one project. The
 * constructor forwards the optional client id to ClientId.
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
    public sealed class OverheadCostScheduleItemIsQuotedChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemIsQuotedChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemIsQuotedChangedMessage(Guid projectId, int? clientId = null, bool isCritical = false) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Filled after construction. protobuf-net overwrites it as a whole rather than appending
        /// entries.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, bool> IsQuotedByItemId { get; set; } = new Dictionary<Guid, bool>();
    }
}
