/*
 * Carries a project id, an optional ClientId and a map from item id to MarginType, readable by
 * protobuf-net and DataContractSerializer. The map is filled after construction.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemSpecificMarginTypesChangedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, MarginType> SpecificMarginTypesByItemId { get; set; } =
            new Dictionary<Guid, MarginType>();

        public DirectCostScheduleItemSpecificMarginTypesChangedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Only ClientId is set here, while projectId goes to the base constructor and
        /// SpecificMarginTypesByItemId keeps its empty default.
        /// </summary>
        public DirectCostScheduleItemSpecificMarginTypesChangedMessage(Guid projectId, int? clientId = null) :
            base(projectId)
        {
            ClientId = clientId;
        }
    }
}
