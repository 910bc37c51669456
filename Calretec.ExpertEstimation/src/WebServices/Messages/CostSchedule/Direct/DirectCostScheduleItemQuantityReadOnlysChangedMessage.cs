/*
 * Carries a project id, an optional ClientId and a map from item id to a bool, serializable by
 * protobuf-net and DataContractSerializer. The map starts empty and is filled after construction.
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
    public sealed class DirectCostScheduleItemQuantityReadOnlysChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList replaces, rather than extends, this empty default during protobuf-net
        /// reads.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> QuantityReadOnlysById { get; set; } = new Dictionary<Guid, bool>();

        public DirectCostScheduleItemQuantityReadOnlysChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemQuantityReadOnlysChangedMessage(Guid projectId, int? clientId = null) :
            base(projectId)
        {
            ClientId = clientId;
        }
    }
}
