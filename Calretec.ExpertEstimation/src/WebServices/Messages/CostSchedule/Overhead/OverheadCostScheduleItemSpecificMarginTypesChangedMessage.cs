/*
 * Publishes the MarginType chosen for each overhead cost schedule item, keyed by item id and
 * scoped to one project, with an optional client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemSpecificMarginTypesChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemSpecificMarginTypesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemSpecificMarginTypesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Enum values go over the wire as numbers, so MarginType member values must stay the same
        /// for sender and receiver.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, MarginType> SpecificMarginTypesByItemId { get; set; } = new Dictionary<Guid, MarginType>();
    }
}
