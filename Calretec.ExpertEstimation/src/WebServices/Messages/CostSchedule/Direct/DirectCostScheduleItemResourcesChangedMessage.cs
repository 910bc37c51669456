/*
 * Carries a project id, an optional ClientId and a map from item id to a nullable Guid, marked for
 * protobuf-net and DataContract serialization.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemResourcesChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// A null value is an explicit entry, separate from an item id missing from the map.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, Guid?> ResourceIdsByItemId { get; set; } = new Dictionary<Guid, Guid?>();

        public DirectCostScheduleItemResourcesChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemResourcesChangedMessage(Guid projectId, int? clientId = null) :
            base(projectId)
        {
            ClientId = clientId;
        }
    }
}
