/*
 * Holds a project id, an optional ClientId and a map from item id to a bool, in a form
 * protobuf-net and DataContractSerializer both read. The map is filled after construction.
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
    public sealed class DirectCostScheduleItemIsHiddensChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Each key is an item id, so an item can carry only one value.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, bool> IsHiddenByItemId { get; set; } = new Dictionary<Guid, bool>();

        public DirectCostScheduleItemIsHiddensChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemIsHiddensChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }
    }
}
