/*
 * Publishes new description text for direct cost schedule items, keyed by item id, within one
 * project and optionally tagged with a client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemDescriptionsChangedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemDescriptionsChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemDescriptionsChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Each item id maps to one string; calling Add twice with the same id throws, so replacing
        /// a description needs the indexer.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public Dictionary<Guid, string> DescriptionsByItemId { get; set; } = new Dictionary<Guid, string>();
    }
}
