/*
 * Reports, per overhead cost schedule item id, which ApplyMarginToItemType value now applies. The
 * optional client id is forwarded to the inherited ClientId and stays null when omitted.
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
    public sealed class OverheadCostScheduleItemApplySpecificMarginToItemTypesChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemApplySpecificMarginToItemTypesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemApplySpecificMarginToItemTypesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Filled after construction, since no constructor takes its contents. Field 1 is replaced
        /// as a whole on protobuf deserialization.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, ApplyMarginToItemType> SpecificItemTypesByItemId { get; set; } = new Dictionary<Guid, ApplyMarginToItemType>();
    }
}
