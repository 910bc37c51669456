/*
 * Carries the new duration of each overhead cost schedule item as a nullable decimal, keyed by
 * item id within one project. The client id is optional.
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
    public sealed class OverheadCostScheduleItemDurationsChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemDurationsChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemDurationsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Values may be null, so an entry can be present without carrying a duration.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, decimal?> DurationsByItemId { get; set; } = new Dictionary<Guid, decimal?>();
    }
}
