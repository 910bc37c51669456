/*
 * Sends the DurationPeriodLength of each changed direct cost schedule item, keyed by item id and
 * scoped to one project, with an optional client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemDurationTypesChangedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemDurationTypesChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemDurationTypesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// protobuf-net writes enum values by their numeric value, so renumbering
        /// DurationPeriodLength members would change what existing payloads mean.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, DurationPeriodLength> DurationTypesByItemId { get; set; } = new Dictionary<Guid, DurationPeriodLength>();
    }
}
