/*
 * Carries a project id, an optional ClientId and a map from item id to a bool, serializable by
 * protobuf-net and DataContractSerializer.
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
    public sealed class DirectCostScheduleItemItalicsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// The map starts empty, and OverwriteList makes protobuf-net swap in the received
        /// dictionary rather than append to this one.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> ItalicsById { get; set; } = new Dictionary<Guid, bool>();

        public DirectCostScheduleItemItalicsChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemItalicsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
