/*
 * Carries a project id, an optional ClientId and a map from item id to a CostScheduleItemState
 * value, marked for protobuf-net and DataContract serialization. The map is filled after
 * construction.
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
    public sealed class DirectCostScheduleItemItemStatesChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// DataContractSerializer names this member after the property, so renaming the property
        /// changes its wire name, while protobuf-net keys it by tag 1.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, CostScheduleItemState> ItemStatesById { get; set; } =
            new Dictionary<Guid, CostScheduleItemState>();

        public DirectCostScheduleItemItemStatesChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemItemStatesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
