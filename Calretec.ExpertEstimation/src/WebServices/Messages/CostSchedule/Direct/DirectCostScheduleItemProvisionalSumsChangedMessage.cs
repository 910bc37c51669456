/*
 * Carries a project id, an optional ClientId and a map from item id to a nullable decimal,
 * serializable by protobuf-net and DataContractSerializer. Entries are added after construction.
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
    public sealed class DirectCostScheduleItemProvisionalSumsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Values are decimal?, so an entry can hold null as well as an amount, which differs from
        /// the item id being absent from the map.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal?> ProvisionalSumByItemId { get; set; } = new Dictionary<Guid, decimal?>();

        public DirectCostScheduleItemProvisionalSumsChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemProvisionalSumsChangedMessage(Guid projectId, int? clientId = null,
                                                                   bool isCritical = false) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
