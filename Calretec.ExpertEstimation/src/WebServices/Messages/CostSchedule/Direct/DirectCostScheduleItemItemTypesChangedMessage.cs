/*
 * Carries a project id, an optional ClientId and a map from item id to CostScheduleItemType,
 * readable by protobuf-net and DataContractSerializer. Callers construct it and then add entries.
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
    public sealed class DirectCostScheduleItemItemTypesChangedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, CostScheduleItemType> ItemTypesById { get; set; } =
            new Dictionary<Guid, CostScheduleItemType>();

        public DirectCostScheduleItemItemTypesChangedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// clientId is optional and defaults to null, and it goes into the inherited ClientId while
        /// projectId goes to the base constructor.
        /// </summary>
        public DirectCostScheduleItemItemTypesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
