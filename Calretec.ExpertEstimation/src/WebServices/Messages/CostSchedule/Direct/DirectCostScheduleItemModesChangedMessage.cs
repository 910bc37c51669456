/*
 * Carries a project id, an optional ClientId and a map from item id to CostScheduleItemMode,
 * serializable by protobuf-net and DataContractSerializer.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemModesChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// The map starts as an empty dictionary, so a freshly built message can be filled with Add
        /// or the indexer without a null check.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, CostScheduleItemMode> ModesById { get; set; } =
            new Dictionary<Guid, CostScheduleItemMode>();

        public DirectCostScheduleItemModesChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemModesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
