/*
 * Sends the new DurationPeriodLength of each overhead cost schedule item, keyed by item id within
 * a project. The optional client id is forwarded to the inherited ClientId.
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
    public sealed class OverheadCostScheduleItemDurationTypesChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemDurationTypesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemDurationTypesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// protobuf-net writes enum values as their numbers, so changing the enum's numeric values
        /// changes what receivers read.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, DurationPeriodLength> DurationTypesByItemId { get; set; } = new Dictionary<Guid, DurationPeriodLength>();
    }
}
