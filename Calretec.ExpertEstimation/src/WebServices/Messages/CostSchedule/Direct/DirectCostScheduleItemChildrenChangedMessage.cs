/*
 * Lists the direct cost schedule item ids in one project whose children changed, carrying only
 * those ids and an optional client id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract, DataContract]
    public sealed class DirectCostScheduleItemChildrenChangedMessage : ProjectScopedMessage
    {
        public DirectCostScheduleItemChildrenChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemChildrenChangedMessage(Guid projectId, int? clientId = null) : base(projectId)
        {
            ClientId = clientId;
        }

        /// <summary>
        /// Because this is a list and not a set, nothing stops the same id from appearing twice.
        /// OverwriteList replaces existing entries on deserialization instead of appending to them.
        /// </summary>
        [ProtoMember(1, OverwriteList = true), DataMember]
        public List<Guid> ItemIdsThatChangedChildren { get; set; } = new List<Guid>();
    }
}
