/*
 * Carries a project id, an optional ClientId and a map from item id to a bool, serializable by
 * protobuf-net and DataContractSerializer.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemUnderlinesChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// The map starts empty so entries can be added straight after construction.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> UnderlinesById { get; set; } = new Dictionary<Guid, bool>();

        public DirectCostScheduleItemUnderlinesChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemUnderlinesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
