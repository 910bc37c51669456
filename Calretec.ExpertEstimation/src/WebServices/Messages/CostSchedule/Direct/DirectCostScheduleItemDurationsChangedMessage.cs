/*
 * Publishes new durations for direct cost schedule items as nullable decimals keyed by item id,
 * for one project and an optional client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemDurationsChangedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemDurationsChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemDurationsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Because the values are decimal?, an entry can hold null, and that is distinct from the
        /// item id being absent from the map.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, decimal?> DurationsByItemId { get; set; } = new Dictionary<Guid, decimal?>();
    }
}
