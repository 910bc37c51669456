/*
 * Sends the resource id now set on each overhead cost schedule item, keyed by item id, within one
 * project and with an optional client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead
{
    [ProtoContract, DataContract]
    public sealed class OverheadCostScheduleItemResourcesChangedMessage : ProjectScopedMessage
    {
        public OverheadCostScheduleItemResourcesChangedMessage() : base(Guid.Empty)
        {
        }

        public OverheadCostScheduleItemResourcesChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Because the values are Guid?, an item can map to null, and that differs from the item id
        /// being left out of the map.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, Guid?> ResourceIdsByItemId { get; set; } = new Dictionary<Guid, Guid?>();
    }
}
