/*
 * Holds a project id, an optional ClientId and a per-item bool map, serializable by protobuf-net
 * and DataContractSerializer.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemPageBreaksChangedMessage : ProjectScopedMessage
    {
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> PageBreaksById { get; set; } = new Dictionary<Guid, bool>();

        public DirectCostScheduleItemPageBreaksChangedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Passing only projectId leaves ClientId null, and the map starts empty either way and is
        /// filled afterwards.
        /// </summary>
        public DirectCostScheduleItemPageBreaksChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
