/*
 * Carries a project id, an optional ClientId and a map from item id to a nullable decimal, marked
 * for protobuf-net and DataContract serialization. Entries are added after construction.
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
    public sealed class DirectCostScheduleItemTotalPercentageAllocationsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Values are decimal?, so null can be sent for an item as its own value, and OverwriteList
        /// makes protobuf-net replace this empty default.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, decimal?> TotalAllocationsByItemId { get; set; } = new Dictionary<Guid, decimal?>();

        public DirectCostScheduleItemTotalPercentageAllocationsChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemTotalPercentageAllocationsChangedMessage(Guid projectId,
                                                                               int? clientId = null) :
            base(projectId)
        {
            ClientId = clientId;
        }
    }
}
