/*
 * Carries a project id, an optional client id and a map from item id to a bool, serializable by
 * protobuf-net and DataContractSerializer. The constructor only sets ClientId, so the map starts
 * empty and is filled after construction.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemExcludedFromProjectsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// The map is keyed by item id, so each item has at most one bool.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> ExcludedValuesByItemId { get; set; } = new Dictionary<Guid, bool>();

        public DirectCostScheduleItemExcludedFromProjectsChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemExcludedFromProjectsChangedMessage(Guid projectId, int? clientId = null) :
            base(projectId)
        {
            ClientId = clientId;
        }
    }
}
